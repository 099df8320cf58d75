/*
 * Drives the menu scenes through text commands: title, home, training, stage select, ticket shop,
 * settings, the developer screen and the character data screen. It then checks the saved
 * PlayerPrefs keys, labels, the active scene and which shared sound is playing. Every test
 * inherits GameTest's fresh start, with an empty save, random seed 1 and Title already loaded, so
 * the first-run defaults are in place. A test that needs other save values writes them first and
 * then loads a scene.
 */
using STGandDragons.Script.Common.CommonSEController;
using STGandDragons.Script.Training.Home;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Picks one audio source from the CommonSEController object, so a test can ask whether
        /// that shared sound is playing.
        /// </summary>
        private static AudioSource Sound(System.Func<CommonSEController, AudioSource> pick)
        {
            return pick(Find("CommonSEController").GetComponent<CommonSEController>());
        }

        [Fact]
        public void J1_FirstRunSetsUpTheSave()
        {
            // The base constructor loaded Title on an empty save, so these are the first-run
            // defaults: four characters at level 1 with no experience, five stages, and only the
            // first character and stage unlocked.
            Assert.Equal(new[] { 1, 1, 1, 1 }, PlayerPrefsX.GetIntArray("CharacterLevel"));
            Assert.Equal(new[] { 0f, 0f, 0f, 0f }, PlayerPrefsX.GetFloatArray("CharacterEXP"));
            Assert.Equal(new[] { true, false, false, false }, PlayerPrefsX.GetBoolArray("CharacterUnlock"));
            Assert.Equal(new[] { true, false, false, false, false }, PlayerPrefsX.GetBoolArray("StageUnlock"));
            Assert.Equal(1, PlayerPrefs.GetInt("AdSenceButton"));
        }

        [Fact]
        public void GameSaveKeepsSavedEntriesAndPadsShorterArrays()
        {
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 3, 2 });
            PlayerPrefsX.SetFloatArray("CharacterEXP", new[] { 50f });
            PlayerPrefsX.SetBoolArray("CharacterUnlock", new[] { false, true });
            PlayerPrefsX.SetBoolArray("StageUnlock", new[] { true, true, true });
            PlayerPrefsX.SetBool("AdSenceButton", false);
            // Reloading Title keeps each saved entry and pads each short array with defaults to
            // full length, so levels {3, 2} become {3, 2, 1, 1}.
            Run("scene Title");

            Assert.Equal(new[] { 3, 2, 1, 1 }, PlayerPrefsX.GetIntArray("CharacterLevel"));
            Assert.Equal(new[] { 50f, 0f, 0f, 0f }, PlayerPrefsX.GetFloatArray("CharacterEXP"));
            Assert.Equal(new[] { false, true, false, false }, PlayerPrefsX.GetBoolArray("CharacterUnlock"));
            Assert.Equal(new[] { true, true, true, false, false }, PlayerPrefsX.GetBoolArray("StageUnlock"));
            Assert.Equal(1, PlayerPrefs.GetInt("AdSenceButton"));

            // The flag went back to 1 on the reload that padded short arrays; once all arrays are
            // full length, a saved 0 survives the reload.
            PlayerPrefsX.SetBool("AdSenceButton", false);
            Run("scene Title");
            Assert.Equal(0, PlayerPrefs.GetInt("AdSenceButton"));
        }

        [Fact]
        public void J2_MenuButtonsLoadTheirScreensButNotTheCurrentOne()
        {
            Run("click StartButton");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            GameObject menu = Find("MenuBer");
            Run("click HomeButton");
            // Clicking HomeButton while already at home does not reload the scene, so the menu bar
            // found before the click still exists.
            Assert.True(menu != null);

            string[] buttons = { "CharaChangeButton", "ShootingButton", "TicketButton", "SettingButton", "ReturnTitleButton" };
            string[] scenes = { "CharacterSelectScene", "StageSelectScene", "TicketScene", "SettingScene", "Title" };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Each round goes home first, so every button is pressed from the home screen and
                // must load the scene at the same index.
                Run("click HomeButton", "click " + buttons[i]);
                Assert.Equal(scenes[i], SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void J3_TrainingSpendsPointsOnExpAndLevelsUp()
        {
            PlayerPrefs.SetFloat("PointItemCount", 1000);
            // Pressing without releasing spends 10 points at once: 1000 becomes 990, and the first
            // character's experience and bar read 10.
            Run("scene HomeScene", "press TrainingButton");
            Assert.Equal(10, Get<Slider>("ExpBer").value);
            Assert.Equal(990, PlayerPrefs.GetFloat("PointItemCount"));
            Assert.Equal(new[] { 10f, 0, 0, 0 }, PlayerPrefsX.GetFloatArray("CharacterEXP"));
            Assert.True(Sound(se => se.expUp).isPlaying);

            // Holding for 0.2 s more reaches level 2, which raises the bar's maximum to 200 and
            // swaps the picture and label.
            Run("wait 0.2");
            Assert.Equal(new[] { 2, 1, 1, 1 }, PlayerPrefsX.GetIntArray("CharacterLevel"));
            Assert.True(Sound(se => se.levelUp).isPlaying);
            Assert.True(Get<ParticleSystem>("LevelUpEffect").isPlaying);
            Assert.Equal(200, Get<Slider>("ExpBer").maxValue);
            Assert.Equal("GreenDragonLv2", Get<SpriteRenderer>("CharacterImg").sprite.name);
            Assert.Equal("Level : 2", Label("LevelUi"));

            // After release, the point total stays the same over another 0.2 s.
            Run("release TrainingButton");
            Assert.False(Sound(se => se.expUp).isPlaying);
            float points = PlayerPrefs.GetFloat("PointItemCount");
            Run("wait 0.2");
            Assert.Equal(points, PlayerPrefs.GetFloat("PointItemCount"));
        }

        [Fact]
        public void TrainingStopsAtTheTopLevelAndWhenPointsRunOut()
        {
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 10, 1, 1, 1 });
            PlayerPrefs.SetFloat("PointItemCount", 12.7f);
            Run("scene HomeScene", "press TrainingButton", "wait 0.1");
            // At level 10 nothing is spent and the bar shows 4500; 12.7 points appear as 12, so
            // the label truncates rather than rounds.
            Assert.Equal("Level : Max", Label("LevelUi"));
            Assert.Equal(4500, Get<Slider>("ExpBer").value);
            Assert.Equal("12", Label("PointItem"));

            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 1, 1, 1, 1 });
            Run("scene HomeScene", "press TrainingButton", "wait 0.1");
            // At level 1, spending does not stop at the last full 10: the bar takes all 12.7
            // points and the points reach 0.
            Assert.Equal(12.7f, Get<Slider>("ExpBer").value, 3);
            Assert.Equal("0", Label("PointItem"));
        }

        [Fact]
        public void CharacterPicturesFollowTheIndexRule()
        {
            PlayerPrefs.SetInt("CharacterType", 1);
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 1, 2, 1, 1 });
            Run("scene HomeScene");
            // CharacterType picks both the dragon and its entry in CharacterLevel: type 1 with
            // levels {1, 2, 1, 1} shows BlueDragonLv2.
            Assert.Equal("BlueDragonLv2", Get<SpriteRenderer>("CharacterImg").sprite.name);

            Get<CharacterImg>("CharacterImg").LevelUpImgChange(5);
            Assert.Equal("BlueDragonLv5", Get<SpriteRenderer>("CharacterImg").sprite.name);
        }

        [Fact]
        public void J4_HomeMusicLivesOnThroughMenusAndStopsForAStage()
        {
            Run("click StartButton");
            GameObject music = Find("HomeBGMController");
            Assert.True(music.GetComponent<AudioSource>().isPlaying);

            Run("click TicketButton", "click HomeButton");
            // A trip to the ticket screen and back keeps the same single music object.
            Assert.Equal(1, Count("HomeBGMController"));
            Assert.Same(music, Find("HomeBGMController"));

            AudioSource source = music.GetComponent<AudioSource>();
            // Loading a stage mutes the music and destroys its object within 0.1 s; going home
            // afterwards makes a new one that plays.
            Run("scene Stage1Scene", "wait 0.1");
            Assert.True(source.mute);
            Assert.True(music == null);

            Run("scene HomeScene");
            Assert.True(Find("HomeBGMController").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void J5_DragonVoicePlaysOneVoiceAtARandomPitch()
        {
            Run("click StartButton", "click DragonVoiceButton");
            AudioSource[] voices = Find("DragonVoiceButton").GetComponentsInChildren<AudioSource>();
            // Which voice is picked depends on the seed set by the base constructor; the test
            // needs one that is playing, with a pitch in 0.7..1.5.
            AudioSource played = System.Array.Find(voices, voice => voice.isPlaying);
            Assert.NotNull(played);
            Assert.InRange(played.pitch, 0.7f, 1.5f);
        }

        [Fact]
        public void J6_StageSelectOpensUnlockedStagesOnly()
        {
            Run("click StartButton", "click ShootingButton");
            // One button is cloned per stage; in a fresh save only the first stage is unlocked and
            // shown with the unlocked sprite.
            Assert.Equal(5, Count("StageButton (Clone)"));
            Assert.Equal("StageUnlocked", Get<Image>("StageButton (Clone)#1").sprite.name);
            Assert.Equal("ステージ1", Label("StageLabel#1"));
            Assert.Equal("StageLocked", Get<Image>("StageButton (Clone)#2").sprite.name);

            Run("click StageButton (Clone)#2");
            // A locked stage still saves its zero-based index, 1 here, but plays the cancel sound
            // and stays on stage select.
            Assert.Equal(1, PlayerPrefs.GetInt("SelectStage"));
            Assert.True(Sound(se => se.cancel).isPlaying);
            Assert.Equal("StageSelectScene", SceneManager.GetActiveScene().name);

            Run("click StageButton (Clone)#1");
            Assert.Equal(0, PlayerPrefs.GetInt("SelectStage"));
            Assert.Equal("Stage1Scene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void J7_TicketShopSellsDropLevelsTheEggAndPoints()
        {
            PlayerPrefs.SetInt("TicketCount", 200);
            // The first drop level costs 10 tickets, and the labels then show level 1 and the next
            // price, 25.
            Run("scene TicketScene", "click DropLevelUpButton");
            Assert.Equal("Lv: 1", Label("DropLevel"));
            Assert.Equal("25枚", Label("DropPrice"));
            Assert.Equal(1, PlayerPrefs.GetInt("ItemDropLevel"));
            Assert.True(Sound(se => se.powerUp).isPlaying);

            // The egg unlocks character index 2, and its button then reads as bought and is
            // disabled.
            Run("click EggButton");
            Assert.Equal("解放済み", Label("EggLabel"));
            Assert.False(Get<Button>("EggButton").interactable);
            Assert.True(PlayerPrefsX.GetBoolArray("CharacterUnlock")[2]);

            Run("click ScoreItemButton");
            Assert.Equal(1000, PlayerPrefs.GetFloat("PointItemCount"));
            Assert.True(Sound(se => se.exchangeCoin).isPlaying);
            // After the three purchases, 85 of the 200 tickets remain.
            Assert.Equal("所持数: 85枚", Label("TicketCount"));

            PlayerPrefs.SetInt("TicketCount", 4);
            // With 4 tickets the purchase is refused: the shortage dialog is triggered and the
            // ticket count stays at 4.
            Run("click ScoreItemButton");
            Assert.Equal("チケットが足りません", Label("Dialog"));
            Assert.Contains("ShowDialog", EngineHost.TriggersSet(Get<Animator>("Dialog")));
            Assert.True(Sound(se => se.cancel).isPlaying);
            Assert.Equal(4, PlayerPrefs.GetInt("TicketCount"));
        }

        [Fact]
        public void DropLevelPricesRiseByLevelAndStopAtFive()
        {
            PlayerPrefs.SetInt("TicketCount", 235);
            Run("scene TicketScene");
            // 235 tickets is exactly 10 + 25 + 40 + 60 + 100, so all five levels can be bought,
            // and the count is checked after each one.
            int[] prices = { 10, 25, 40, 60, 100 };
            foreach (int price in prices)
            {
                Assert.Equal(price + "枚", Label("DropPrice"));
                int tickets = PlayerPrefs.GetInt("TicketCount");
                Run("click DropLevelUpButton");
                Assert.Equal(tickets - price, PlayerPrefs.GetInt("TicketCount"));
            }
            // Right after the fifth purchase the label reads Max; when the screen is reopened at
            // that level it reads MAX. The button is off in both cases.
            Assert.Equal("Lv: Max", Label("DropLevel"));
            Assert.False(Get<Button>("DropLevelUpButton").interactable);

            Run("scene TicketScene");
            Assert.Equal("Lv: MAX", Label("DropLevel"));
            Assert.False(Get<Button>("DropLevelUpButton").interactable);
        }

        [Fact]
        public void J9_SettingsDeleteTheSaveAndHideDebugButtons()
        {
            PlayerPrefs.SetInt("TicketCount", 7);
            // The delete window closes on cancel; OK wipes the save, so 7 tickets become 0, and
            // returns to Title.
            Run("scene SettingScene", "click SaveDelete");
            Assert.NotNull(Find("DeleteWindow"));
            Run("click CancelButton");
            Assert.Null(Find("DeleteWindow"));
            Run("click SaveDelete", "click OKButton");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.Equal(0, PlayerPrefs.GetInt("TicketCount"));

            Run("scene SettingScene");
            // Thirty credit clicks do not show the debug buttons; the 31st click, in the next Run,
            // does.
            for (int i = 0; i < 30; i++)
            {
                Run("click CreditButton");
            }
            Assert.Null(Find("DebugPointButton"));
            Run("click CreditButton", "click DebugPointButton", "click DebugTicketButton");
            Assert.Null(Find("CreditArea"));
            // The debug buttons set 50000 points and 100 tickets on the freshly wiped save.
            Assert.Equal(50000, PlayerPrefs.GetFloat("PointItemCount"));
            Assert.Equal(100, PlayerPrefs.GetInt("TicketCount"));

            Run("click GoToDevelopmentButton");
            Assert.Equal("Development", SceneManager.GetActiveScene().name);
            // With EngineHost.DebugBuild off, the settings screen has no Development button.
            EngineHost.DebugBuild = false;
            Run("scene SettingScene");
            Assert.Null(Find("GoToDevelopmentButton"));
        }

        [Fact]
        public void J10_DeveloperScreenEditsTheSave()
        {
            PlayerPrefsX.SetBoolArray("CharacterUnlock", new[] { true, false, true, false });
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 1, 1, 4, 1 });
            Run("scene Development", "click AddPointButton", "click AddTicketButton");
            // The add buttons give 10000 points and 10 tickets; the point label groups digits by
            // thousands.
            Assert.Equal("ポイント: 10,000", Label("PointText"));
            Assert.Equal("チケット: 10", Label("TicketText"));
            Assert.Equal(10000, PlayerPrefs.GetFloat("PointItemCount"));
            Assert.Equal(10, PlayerPrefs.GetInt("TicketCount"));
            // Only unlocked characters are listed, here indexes 0 and 2, so option 1 stands for
            // character 2.
            Assert.Equal(new[] { "GreenDragon", "MofumofuDevil" }, System.Linq.Enumerable.Select(Get<Dropdown>("CharactersDropdown").options, o => o.text));

            Run("pick CharactersDropdown 1");
            Assert.Equal(2, PlayerPrefs.GetInt("CharacterType"));
            Assert.Equal("MofumofuDevil: Lv.4", Label("LevelText"));
            // MofumofuDevil tops out at 5, so the second click from level 4 changes nothing.
            Run("click IncreaseLevelButton", "click IncreaseLevelButton");
            Assert.Equal("MofumofuDevil: Lv.5(MAX)", Label("LevelText"));
            Assert.Equal(new[] { 1, 1, 5, 1 }, PlayerPrefsX.GetIntArray("CharacterLevel"));

            // Open Stage unlocks the second stage; the labels then offer stage 3 to open and stage
            // 2 to close.
            Run("click OpenStageButton");
            Assert.Equal("ステージ3を開放", Label("OpenStageLabel"));
            Assert.Equal("ステージ2を閉じる", Label("CloseStageLabel"));
            Assert.Equal(new[] { true, true, false, false, false }, PlayerPrefsX.GetBoolArray("StageUnlock"));

            Run("click GoToTrainingButton");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void DeveloperScreenKeepsLevelsAndStagesWithinBounds()
        {
            PlayerPrefsX.SetFloatArray("CharacterEXP", new[] { 30f, 0, 0, 0 });
            // Lowering at level 1 keeps level 1 and the saved 30 experience; the first stage
            // cannot be closed, so its label is '-'.
            Run("scene Development", "click DecreaseLevelButton");
            Assert.Equal("GreenDragon: Lv.1", Label("LevelText"));
            Assert.Equal(30f, PlayerPrefsX.GetFloatArray("CharacterEXP")[0]);
            Assert.Equal("-", Label("CloseStageLabel"));
            Run("click CloseStageButton");
            Assert.Equal(new[] { true, false, false, false, false }, PlayerPrefsX.GetBoolArray("StageUnlock"));

            // Raising the level resets experience to 0.
            Run("click IncreaseLevelButton");
            Assert.Equal(0f, PlayerPrefsX.GetFloatArray("CharacterEXP")[0]);
            // Ten rounds cap GreenDragon at 10 and open all five stages, so the open label becomes
            // '-' and closing starts at stage 5.
            for (int i = 0; i < 10; i++)
            {
                Run("click IncreaseLevelButton", "click OpenStageButton");
            }
            Assert.Equal("GreenDragon: Lv.10(MAX)", Label("LevelText"));
            Assert.Equal(new[] { true, true, true, true, true }, PlayerPrefsX.GetBoolArray("StageUnlock"));
            Assert.Equal("-", Label("OpenStageLabel"));
            Assert.Equal("ステージ5を閉じる", Label("CloseStageLabel"));

            Run("click CloseStageButton");
            Assert.Equal(new[] { true, true, true, true, false }, PlayerPrefsX.GetBoolArray("StageUnlock"));
        }

        [Fact]
        public void J11_DataTestScreenAnswersBothQuestions()
        {
            Run("scene CharactersDataTestScene", "type CharacterIdField BlueDragon", "click MaxLevelButton");
            Assert.Equal("最大レベル: 5", Label("ResultText"));
            Run("type LevelField 2", "click ExpButton");
            Assert.Equal("レベルアップに必要な経験値: 900", Label("ResultText"));

            // An empty level field throws FormatException, which is logged, and the result text
            // keeps its last value.
            string log = Logged(() => Run("type LevelField", "click ExpButton"));
            Assert.Contains("FormatException", log);
            Assert.Equal("レベルアップに必要な経験値: 900", Label("ResultText"));
        }

        [Fact]
        public void J21_SoundButtonsPlayTheCommonSounds()
        {
            Run("scene SettingScene");
            // Opening settings sets the target frame rate to 60.
            Assert.Equal(60, Application.targetFrameRate);
            Run("click SaveDelete");
            Assert.True(Sound(se => se.ok).isPlaying);
            Run("click CancelButton");
            Assert.True(Sound(se => se.cancel).isPlaying);
        }
    }
}
