/*
 * Plays the shooting stages through touch and time commands (down, move, up and wait). It checks
 * the player, shots, enemies, bullets, score, the game-over and clear flow, the ad button and the
 * pause menu. Enemies and bullets are also created directly through SpawnEnemys and
 * EnemyBulletFactory, so a test can place them exactly. Loops that step the engine until something
 * appears or dies are each bounded by a game-time limit, so a regression fails instead of hanging.
 * Scores, prices and positions follow from the SelectStage, CharacterType, CharacterLevel and
 * ItemDropLevel keys written before a stage loads.
 */
using System;
using System.Globalization;
using System.Linq;
using STGandDragons.Script;
using STGandDragons.Script.Common.CommonSEController;
using STGandDragons.Script.Common.UI;
using STGandDragons.Script.MainGame;
using STGandDragons.Script.MainGame.EnemysSprite;
using STGandDragons.Script.MainGame.PlayerScript;
using STGandDragons.Script.MainGame.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StageTests : GameTest
    {
        /// <summary>
        /// Stage sounds come from the SEController singleton, not from the CommonSEController
        /// object.
        /// </summary>
        private static SEController Se => SEController.Instance;

        private static GameObject Newest(string name)
        {
            return EngineHost.Objects.Last(go => go.name == name);
        }

        /// <summary>
        /// Creates an enemy of the given type at (x, y) through the scene's SpawnEnemys component.
        /// </summary>
        private static void Spawn(int enemyType, float x, float y)
        {
            Get<SpawnEnemys>("SpawnEnemys").createEnemy(enemyType, new Vector3(x, y, 0));
        }

        /// <summary>A still bullet right on the player.</summary>
        private static void Shoot()
        {
            EnemyBulletFactory.getInstance().N_Way(1, 0, 0, 0, Player.Instance.transform.position);
        }

        /// <summary>
        /// With zero hit points, a single 0.1 s wait is enough for the game-over panel to open.
        /// </summary>
        private static void GameOverNow()
        {
            Player.Instance.HitPoint = 0;
            Run("wait 0.1");
        }

        [Fact]
        public void J12_PlayerSpawnsMovesAndShootsWhileTheFingerIsDown()
        {
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 3, 1, 1, 1 });
            Run("scene Stage1Scene");
            Assert.Equal("GreenDragonLv3 (Clone)", Player.Instance.name);
            // The prefab is chosen by character and level, and the player starts at (0, -1) with
            // time at half speed while no finger is down.
            Assert.Equal(new Vector3(0, -1, 0), Player.Instance.transform.position);
            Assert.Equal(0.5f, Time.timeScale);

            // Touching restores full speed; a drag of (50, 25) moves the player 0.002 per unit,
            // from (0, -1) to (0.1, -0.95).
            Run("down", "move 50 25");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0.1f, Player.Instance.transform.position.x, 4);
            Assert.Equal(-0.95f, Player.Instance.transform.position.y, 4);
            // An oversized drag is clamped to the corner (-1.1, 1.6).
            Run("move -2000 2000");
            Assert.Equal(new Vector3(-1.1f, 1.6f, 0), Player.Instance.transform.position);

            Run("wait 0.2");
            Assert.Equal(3, Count("Shot (Clone)"));
            Assert.True(Se.playerShoot.isPlaying);
            // Lifting the finger slows time to 0.5 again, and a second later fewer shots remain.
            Run("up");
            Assert.Equal(0.5f, Time.timeScale);
            int shots = Count("Shot (Clone)");
            Run("wait 1");
            Assert.True(Count("Shot (Clone)") < shots);

            // While the pause menu is open a drag does not move the player, so x stays at -1.1.
            Run("click MainGameMenuButton", "down", "move 100 0");
            Assert.Equal(-1.1f, Player.Instance.transform.position.x, 4);
        }

        [Fact]
        public void LasersFlyInParallelAndReleaseSlowsToSevenTenths()
        {
            PlayerPrefs.SetInt("CharacterType", 1);
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 1, 3, 1, 1 });
            Run("scene Stage1Scene");
            Assert.Equal("BlueDragonLv3 (Clone)", Player.Instance.name);
            // Character type 1 slows to 0.7 with the finger up, not 0.5.
            Assert.Equal(0.7f, Time.timeScale);
            Run("down", "wait 0.05");
            // The first three lasers fly side by side at x 0.1, 0 and -0.1 around the player's x
            // of 0.
            float[] xs = EngineHost.Objects.Where(go => go.name == "Laser (Clone)").Take(3).Select(go => go.transform.position.x).ToArray();
            Assert.Equal(new[] { 0.1f, 0f, -0.1f }, xs);
            Assert.True(Se.playerLaserShoot.isPlaying);
        }

        [Fact]
        public void SpreadShotsLiveTheirLifeTime()
        {
            PlayerPrefs.SetInt("CharacterType", 2);
            // Type 2 keeps full speed after release.
            Run("scene Stage1Scene", "down", "wait 0.1", "up");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Count("MofuShot (Clone)") >= 3);
            Assert.True(Se.playerMofuShoot.isPlaying);
            // 0.65 s after release none of the spread shots remain.
            Run("wait 0.65");
            Assert.Equal(0, Count("MofuShot (Clone)"));
        }

        [Fact]
        public void ChargeShotGrowsWhileHeldAndFliesWhenReleased()
        {
            PlayerPrefs.SetInt("CharacterType", 3);
            Run("scene Stage1Scene", "down", "wait 0.5");
            GameObject charge = Find("ChargeShot (Clone)");
            float power = charge.GetComponent<PlayerShot>().ThermalPower;
            // Half a second of holding gives a scale of 3 to 3.11 and a power of 11 to 11.5, that
            // is, 1 plus 20 to 21 per second held.
            Assert.InRange(charge.transform.localScale.x, 3f, 3.11f);
            Assert.InRange(power, 1 + 20 * 0.5f, 1 + 21 * 0.5f);
            Run("wait 0.1");
            // Another 0.1 s of holding leaves the power unchanged, so growth has stopped.
            Assert.Equal(power, charge.GetComponent<PlayerShot>().ThermalPower);
            Assert.True(Se.playerCharging.isPlaying);
            Assert.True(Count("SubShot (Clone)") >= 3);

            float y = charge.transform.position.y;
            // Once released, the shot climbs more than 0.5 in 0.1 s, and the charging sound gives
            // way to the charge-shot sound.
            Run("up", "wait 0.1");
            Assert.True(charge.transform.position.y > y + 0.5f);
            Assert.False(Se.playerCharging.isPlaying);
            Assert.True(Se.playerChargeShoot.isPlaying);
        }

        [Fact]
        public void J13_EnemiesSpawnFireTakeDamageAndDie()
        {
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 3, 1, 1, 1 });
            // After 6.2 s a Zako1 stands at (1.5, 1.5); 4.2 s later enemy bullets exist and the
            // first enemy shot sound is playing.
            Run("scene Stage1Scene", "wait 6.2");
            Assert.Equal(new Vector3(1.5f, 1.5f, 0), Find("Zako1 (Clone)").transform.position);
            Run("wait 4.2");
            Assert.True(Count("Bullet0 (Clone)") > 0);
            Assert.True(Se.enemyShoots[0].isPlaying);

            Run("scene Stage1Scene");
            Spawn(3, 0, 1);
            GameObject miniBoss = Newest("MiniBoss3 (Clone)");
            Run("down", "wait 1");
            // A hit-point reading of 1 to 27 shows one second of fire hurt the mini boss without
            // killing it.
            Assert.InRange(miniBoss.GetComponent<Enemy>().HitPoint, 1, 27);
            Assert.True(Se.enemyDamaged.isPlaying);

            // Steps one frame at a time until the mini boss is destroyed, failing after 30 s of
            // game time.
            float start = Time.time;
            while (miniBoss != null)
            {
                EngineHost.Step();
                Assert.True(Time.time - start < 30);
            }
            Assert.True(Se.enemyDestroyed.isPlaying);
            // Its death leaves five point items, and its effect object is gone 1.6 s later.
            Assert.Equal(5, Count("PointItem (Clone)"));
            GameObject effect = Newest("Effect (Clone)");
            Run("wait 1.6");
            Assert.True(effect == null);
        }

        [Fact]
        public void StraightBulletsLeaveWithTheViewAndSpiralsAfterFourAndAHalfSeconds()
        {
            // The player is dragged to the lower-left corner so bullets fired from the upper right
            // miss it.
            Run("scene Stage1Scene", "down", "move -2000 -2000");
            EnemyBulletFactory factory = EnemyBulletFactory.getInstance();
            factory.N_Way(2, 600, Mathf.PI, 0, new Vector3(1.9f, 2.9f, 0));
            factory.Close(1, 30, 0, 4, new Vector3(1.9f, 2.9f, 0));
            GameObject[] straight = EngineHost.Objects.Where(go => go.name == "Bullet0 (Clone)").ToArray();
            GameObject spiral = Newest("Bullet4 (Clone)");
            // Within 0.5 s every straight bullet has left the view and been removed.
            Run("wait 0.5");
            Assert.All(straight, bullet => Assert.True(bullet == null));
            // At 4.3 s the spiral is still alive even though |y| > 3, so leaving the view does not
            // remove it; by 4.6 s its 4.5 s lifetime has run out.
            Run("wait 3.8");
            Assert.True(spiral != null);
            Assert.True(Math.Abs(spiral.transform.position.y) > 3);
            Run("wait 0.3");
            Assert.True(spiral == null);
        }

        [Fact]
        public void J14_ItemsHomeOnThePlayerAndScore()
        {
            PlayerPrefs.SetInt("SelectStage", 1);
            PlayerPrefs.SetInt("ItemDropLevel", 2);
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 3, 1, 1, 1 });
            Run("scene Stage2Scene");
            // SelectStage 1 is the second stage; with drop level 2 the score starts at 794.
            Assert.Equal("794", Label("Score"));

            Spawn(0, 0, 0.5f);
            Run("down", "wait 0.3", "up");
            GameObject item = Find("PointItem (Clone)");
            Run("wait 1.5");
            // The dropped item homes on the player within 1.5 s and adds 1 to the shown score.
            Assert.True(item == null);
            Assert.Equal("795", Label("Score"));
            Assert.True(Se.coin.isPlaying);
            Assert.Contains("GetItem", EngineHost.TriggersSet(Get<Animator>("Score")));
        }

        [Fact]
        public void ScoreUsesTheStageAndBossMultipliersAndTheDropLevelBonus()
        {
            PlayerPrefs.SetInt("SelectStage", 1);
            Run("scene Stage2Scene");
            Score score = Score.getInstance();
            Assert.Equal(552f, score.CurrentScore, 3);
            score.AddScore(1);
            // Stage 2 multiplies by 1.2: 552 + 1.2 = 553.2, shown truncated as 553.
            Assert.Equal(553.2f, score.CurrentScore, 3);
            Assert.Equal("553", Label("Score"));
            // A boss score of 1 adds 12: 553.2 + 12 = 565.2.
            score.AddBossScore(1);
            Assert.Equal(565.2f, score.CurrentScore, 3);

            PlayerPrefs.SetInt("ItemDropLevel", 1);
            Run("scene Stage2Scene");
            score = Score.getInstance();
            score.AddBossScore(1);
            // With drop level 1 the score starts at 662 and the same boss score adds 14.
            Assert.Equal(662 + 14, score.CurrentScore, 3);
        }

        [Fact]
        public void J15_ClearingStageOneUnlocksStageTwoAndBanksTheScore()
        {
            PlayerPrefsX.SetIntArray("CharacterLevel", new[] { 10, 1, 1, 1 });
            PlayerPrefs.SetInt("TicketCount", 100);
            Run("scene Stage1Scene", "down");
            float start = Time.time;
            float warned = -1;
            // Each 0.1 s round also clicks Continue, reviving the player if a game over came, and
            // presses down again to keep firing, with a limit of 200 s.
            while (Find("Boss (Clone)") == null)
            {
                Run("wait 0.1", "click Continue", "down");
                // Records the time of the first Show trigger on the Warning animator and checks
                // that its sound plays then; the boss must appear 4.9 to 5.3 s later.
                if (warned < 0 && EngineHost.TriggersSet(Get<Animator>("Warning")).Contains("Show"))
                {
                    warned = Time.time;
                    Assert.True(Get<AudioSource>("Warning").isPlaying);
                }
                Assert.True(Time.time - start < 200);
            }
            Assert.InRange(Time.time - warned, 4.9f, 5.3f);
            Enemy boss = Find("Boss (Clone)").GetComponent<Enemy>();
            // After one more step, the boss bar has a maximum of 250 and a Show trigger.
            EngineHost.Step();
            Assert.Equal(250, Get<Slider>("BossHitPointBer").maxValue);
            Assert.Contains("Show", EngineHost.TriggersSet(Get<Animator>("BossHitPointBer")));

            // Until the clear panel opens, the bar's value must equal the boss's hit points on
            // every round.
            while (Find("ClearPanel") == null)
            {
                Assert.Equal(boss.HitPoint, Get<Slider>("BossHitPointBer").value);
                Run("wait 0.1", "click Continue", "down");
                Assert.True(Time.time - start < 300);
            }
            float cleared = Time.time;
            Assert.True(Se.bossDestroyed.isPlaying);
            Assert.False(Get<Button>("MainGameMenuButton").interactable);
            // 1.1 s after the clear, stage 2 (index 1) is already unlocked.
            Run("wait 1.1");
            Assert.True(PlayerPrefsX.GetBoolArray("StageUnlock")[1]);
            float score = 0;
            // Steps until the scene changes, keeping the score of the last stage frame; the change
            // comes about 3 s after the clear, along with a GameClear analytics event.
            string log = Logged(() =>
            {
                while (SceneManager.GetActiveScene().name == "Stage1Scene")
                {
                    score = Score.getInstance().CurrentScore;
                    EngineHost.Step();
                }
            });
            Assert.InRange(Time.time - cleared, 2.9f, 3.1f);
            Assert.Contains("Analytics event GameClear: Clear=True", log);
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // The save began with no points, so the banked total equals that last score.
            Assert.Equal(score, PlayerPrefs.GetFloat("PointItemCount"));

            // A boss that leaves the view unbeaten clears nothing.
            Run("scene Stage1Scene");
            Spawn(4, 0, 1);
            Run("wait 0.1");
            // A boss moved out of view is removed without a clear, and the menu button stays
            // enabled.
            Find("Boss (Clone)").transform.position = new Vector3(0, 10, 0);
            Run("wait 1");
            Assert.Null(Find("Boss (Clone)"));
            Assert.Null(Find("ClearPanel"));
            Assert.True(Get<Button>("MainGameMenuButton").interactable);
        }

        [Fact]
        public void J16_HitsEndInGameOverAndContinueRevives()
        {
            PlayerPrefs.SetInt("TicketCount", 5);
            Run("scene Stage1Scene", "down");
            Shoot();
            // The still bullet sits on the player, so after 0.05 s: hit points drop to 1, the
            // player's sound plays, one effect appears and the sprite's alpha is 0.
            Run("wait 0.05");
            Assert.Equal(1, Player.Instance.HitPoint);
            Assert.True(Player.Instance.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1, Count("Effect (Clone)"));
            Assert.Equal(0, Player.Instance.GetComponent<SpriteRenderer>().color.a);
            // A second hit within the next 0.5 s is ignored, and hit points stay at 1.
            Shoot();
            Run("wait 0.5");
            Assert.Equal(1, Player.Instance.HitPoint);

            // After 0.6 s more, a third bullet ends the game: time stops and the panel offers five
            // continues at 1 ticket.
            Run("wait 0.6");
            Shoot();
            Run("wait 0.1");
            Assert.True(Se.playerDestroyed.isPlaying);
            Assert.NotNull(Find("GameOverPanel"));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Get<Button>("Continue").interactable);
            Assert.Equal("この場で復活(あと5回)", Label("ContinueCount"));
            Assert.Equal("1枚", Label("ContinuePrice"));
            Assert.Equal("所持数: 5枚", Label("TicketCount"));

            // Continuing costs that ticket, restores 2 hit points, closes the panel and restores
            // full speed.
            Run("click Continue");
            Assert.Equal(2, Player.Instance.HitPoint);
            Assert.Equal(4, PlayerPrefs.GetInt("TicketCount"));
            Assert.True(Find("CommonSEController").GetComponent<CommonSEController>().powerUp.isPlaying);
            Assert.Null(Find("GameOverPanel"));
            Assert.Equal(1f, Time.timeScale);

            // Exiting after a second game over logs Clear=False, returns home and banks 400
            // points.
            GameOverNow();
            string log = Logged(() => Run("click Exit"));
            Assert.Contains("Analytics event GameClear: Clear=False", log);
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            Assert.Equal(400, PlayerPrefs.GetFloat("PointItemCount"));
        }

        [Fact]
        public void ContinuePriceRisesByTwoAndEndsAfterFiveGameOvers()
        {
            PlayerPrefs.SetInt("TicketCount", 100);
            Run("scene Stage1Scene");
            // Prices go up by 2 each time: 1 + 3 + 5 + 7 + 9 = 25 of the 100 tickets.
            int[] prices = { 1, 3, 5, 7, 9 };
            foreach (int price in prices)
            {
                GameOverNow();
                Assert.Equal(price + "枚", Label("ContinuePrice"));
                int tickets = PlayerPrefs.GetInt("TicketCount");
                Run("click Continue");
                Assert.Equal(tickets - price, PlayerPrefs.GetInt("TicketCount"));
            }
            // A sixth game over has no continue left: the price is '-', zero remain and the button
            // is off.
            GameOverNow();
            Assert.Equal("-", Label("ContinuePrice"));
            Assert.Equal("この場で復活(あと0回)", Label("ContinueCount"));
            Assert.False(Get<Button>("Continue").interactable);

            // With no tickets, the button is off at the first game over.
            PlayerPrefs.SetInt("TicketCount", 0);
            Run("scene Stage1Scene");
            GameOverNow();
            Assert.False(Get<Button>("Continue").interactable);
        }

        [Fact]
        public void J8_AdButtonGrantsTicketsAndCoolsDown()
        {
            // A first run, with no saved time, on a device that writes dates day-first.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The culture is swapped only around the first game over; that game over must log no
            // exception, only the failed ad fetch.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            Run("scene Stage1Scene");
            string log = Logged(GameOverNow);
            CultureInfo.CurrentCulture = culture;
            Assert.DoesNotContain("Exception", log);
            Assert.Contains("動画の取得に失敗しました", log);
            Assert.True(Get<Button>("AdButton").interactable);

            // With no ad in stock, a click still gives one ticket, opens the failure window,
            // disables the button and starts the ten-minute countdown; it reads 10:00 or 09:59
            // depending on whether a second has ticked over.
            Run("click AdButton");
            Assert.NotNull(Find("AdFailedWindow"));
            Assert.Equal(1, PlayerPrefs.GetInt("TicketCount"));
            Assert.False(Get<Button>("AdButton").interactable);
            Assert.Matches("^(09:59|10:00)$", Label("AdCountDown"));
            Run("click AdOKButton");
            Assert.Null(Find("AdFailedWindow"));

            // A saved view time far in the past means the cooldown has ended.
            PlayerPrefs.SetString("AdShowTimeData", "10/20/2017 00:00:00");
            Run("scene Stage1Scene");
            GameOverNow();
            // With an ad in stock, the click grants five tickets (1 → 6) without opening the
            // failure window.
            Maio.StockAd();
            Run("click AdButton");
            Assert.Equal(6, PlayerPrefs.GetInt("TicketCount"));
            Assert.Null(Find("AdFailedWindow"));
            Assert.False(Get<Button>("AdButton").interactable);

            // A finished-ad callback that arrives afterwards adds no more tickets.
            Get<AdSense>("AdButton").OnFinishedAd("zone", 30, true, "");
            Run("wait 0.1");
            Assert.Equal(6, PlayerPrefs.GetInt("TicketCount"));
        }

        [Fact]
        public void AdButtonWaitsTenMinutesFromTheLastView()
        {
            // A view five minutes ago, written in the current culture, leaves 04:59 or 05:00 of
            // the wait.
            PlayerPrefs.SetString("AdShowTimeData", DateTime.Now.AddMinutes(-5).ToString());
            Run("scene Stage1Scene");
            GameOverNow();
            Assert.False(Get<Button>("AdButton").interactable);
            Assert.Matches("^(04:59|05:00)$", Label("AdCountDown"));

            // Eleven minutes is past the wait: the button is on and the countdown text is empty.
            PlayerPrefs.SetString("AdShowTimeData", DateTime.Now.AddMinutes(-11).ToString());
            Run("scene Stage1Scene");
            GameOverNow();
            Assert.True(Get<Button>("AdButton").interactable);
            Assert.Equal("", Label("AdCountDown"));
        }

        [Fact]
        public void J17_PauseMenuPausesResumesRestartsAndGoesHome()
        {
            PlayerPrefs.SetInt("SelectStage", 1);
            Run("scene Stage2Scene", "click MainGameMenuButton");
            Assert.NotNull(Find("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            Run("click CloseButton");
            Assert.Null(Find("PausePanel"));
            Assert.NotEqual(0f, Time.timeScale);

            Player first = Player.Instance;
            // Reset reloads the stage with a new player and banks the 552 starting score as
            // points.
            Run("click MainGameMenuButton", "click ResetButton");
            Assert.Equal("Stage2Scene", SceneManager.GetActiveScene().name);
            Assert.True(first == null);
            Assert.NotNull(Player.Instance);
            Assert.Equal(552, PlayerPrefs.GetFloat("PointItemCount"));

            Run("click MainGameMenuButton", "click BackHomeButton");
            Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
            // Going home banks this run's 552 too: 552 + 552 = 1104.
            Assert.Equal(1104, PlayerPrefs.GetFloat("PointItemCount"));
        }

        [Fact]
        public void J18_BackgroundScrollsDownAndWrapsAround()
        {
            Run("scene Stage1Scene", "down", "wait 1");
            Transform background = Find("Background").transform;
            // After 1 s at full speed the background is at about -0.5.
            Assert.Equal(-0.5f, background.position.y, 1);
            // Just above -5, the next frames wrap it to about +5.
            background.position = new Vector3(0, -4.999f, 0);
            Run("wait 0.05");
            Assert.Equal(5f, background.position.y, 1);
        }

        [Fact]
        public void J19_ClearMenuLoadsStageOne()
        {
            PlayerPrefs.SetInt("SelectStage", 2);
            Run("scene Stage3Scene");
            GameOver.getInstance().GameClear();
            // Even from stage 3, the clear menu loads Stage1Scene.
            Run("click ClearMenuButton");
            Assert.Equal("Stage1Scene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void J20_DebugScoreAddsAtStartAndOnceOnClear()
        {
            PlayerPrefs.SetInt("SelectStage", 2);
            Run("scene Stage3Scene");
            Assert.Equal("793", Label("Score"));
            GameOver.getInstance().GameClear();
            Run("wait 0.2");
            // 0.2 s after the clear, the score has gone from 793 to 2119.
            Assert.Equal("2119", Label("Score"));
        }

        [Fact]
        public void J22_TouchAreaDrawsNothingButTakesTouches()
        {
            Run("scene Stage1Scene");
            var touchArea = Get<EmptyImage>("TouchArea");
            // EngineHost.Draw returns the vertex count the mesh receives: none, yet the area still
            // takes raycasts.
            Assert.Equal(0, EngineHost.Draw(touchArea));
            Assert.True(touchArea.raycastTarget);
        }
    }
}
