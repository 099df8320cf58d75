/*
 * Developer screen that edits saved progress: points, tickets, the selected character's level and
 * EXP, and how many stages are open. Start loads each value from PlayerPrefs into a
 * ReactiveProperty and binds the buttons and dropdown to change those properties. It then
 * subscribes to each property, so every change updates its label and writes the value straight
 * back to PlayerPrefs. All subscriptions end when this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;
using System.Collections.Generic;
using System.Linq;

namespace STGandDragons.Script.Development
{
    public class SceneController : MonoBehaviour
    {
        [SerializeField]
        private Button addPointButton;

        [SerializeField]
        private Text pointText;

        [SerializeField]
        private Button addTicketButton;

        [SerializeField]
        private Text ticketText;

        [SerializeField]
        private Dropdown charactersDropdown;

        [SerializeField]
        private Button increaseLevelButton;

        [SerializeField]
        private Button decreaseLevelButton;

        [SerializeField]
        private Text levelText;

        [SerializeField]
        private Button openStageButton;

        [SerializeField]
        private Button closeStageButton;

        [SerializeField]
        private Button goToTrainingButton;

        [SerializeField]
        private TextAsset charactersDataJson;

        /// <summary>
        /// Backing field; assign through CharacterId so the saved choice and the level and EXP
        /// shown follow it.
        /// </summary>
        private CharactersData.CharacterId characterId;

        /// <summary>
        /// The setter also saves the choice and reloads that character's level and EXP; the level is
        /// raised even when unchanged, so the label names the new character. The id must index into
        /// the saved arrays, or the lookup throws.
        /// </summary>
        private CharactersData.CharacterId CharacterId
        {
            get { return characterId; }
            set
            {
                characterId = value;

                PlayerPrefs.SetInt("CharacterType", (int)value);
                level.SetValueAndForceNotify(PlayerPrefsX.GetIntArray("CharacterLevel")[(int)value]);
                exp.Value = PlayerPrefsX.GetFloatArray("CharacterEXP")[(int)value];
            }
        }

        /// <summary>
        /// Looks up the maximum level by the enum's name, so CharactersData must be loaded first,
        /// which Awake does.
        /// </summary>
        private bool IsMaxLevel
        {
            get { return level.Value >= CharactersData.GetMaxLevel(characterId.ToString()); }
        }

        private ReactiveProperty<float> point = new ReactiveProperty<float>();

        private ReactiveProperty<int> ticket = new ReactiveProperty<int>();

        private ReactiveProperty<int> level = new ReactiveProperty<int>();

        private ReactiveProperty<float> exp = new ReactiveProperty<float>();

        private ReactiveProperty<int> openedStageCount = new ReactiveProperty<int>();

        private void Awake()
        {
            // Awake runs before Start, so the data is ready before IsMaxLevel is first read.
            CharactersData.LoadFromJson(charactersDataJson.text);
        }

        private void Start()
        {
            // プロパティの初期化.
            point.Value = PlayerPrefs.GetFloat("PointItemCount");
            ticket.Value = PlayerPrefs.GetInt("TicketCount");
            // With no saved choice, GetInt returns 0, which selects the first character.
            CharacterId = (CharactersData.CharacterId)PlayerPrefs.GetInt("CharacterType");

            // Lists the names of unlocked characters in id order and drops the locked ones, so a
            // dropdown index is not a character id. For example, unlock flags [true, false, true]
            // give the names of ids 0 and 2, and index 1 means id 2. This is why the listener
            // parses the name.
            List<string> options = PlayerPrefsX.GetBoolArray("CharacterUnlock")
                .Select((bool unlocked, int id) => unlocked ? ((CharactersData.CharacterId)id).ToString() : null)
                .Where(x => null != x)
                .ToList();

            charactersDropdown.AddOptions(options);

            // Counts the open stages. The subscriber below keeps them as a leading run, so the
            // count also marks the last open stage.
            openedStageCount.Value = PlayerPrefsX.GetBoolArray("StageUnlock").Count((bool x) => x);

            // UIイベントのバインド.
            addPointButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => point.Value += 10000);

            addTicketButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => ticket.Value += 10);

            // Level can only rise while below the character's maximum, and each change resets EXP
            // to 0.
            increaseLevelButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Where(_ => !IsMaxLevel)
                .Subscribe(_ =>
                {
                    level.Value++;
                    exp.Value = 0;
                });

            // Level cannot drop below 1.
            decreaseLevelButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Where(_ => level.Value > 1)
                .Subscribe(_ =>
                {
                    level.Value--;
                    exp.Value = 0;
                });

            // Together with the close button below, this keeps the open-stage count between 1 and
            // 5.
            openStageButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Where(_ => openedStageCount.Value < 5)
                .Subscribe(_ => openedStageCount.Value++);

            closeStageButton.OnClickAsObservable()
               .TakeUntilDestroy(this)
               .Where(_ => openedStageCount.Value > 1)
               .Subscribe(_ => openedStageCount.Value--);

            charactersDropdown.onValueChanged.AddListener(index =>
            {
                // Matches the option text back to the enum by name, ignoring case.
                CharacterId = (CharactersData.CharacterId)System.Enum.Parse(typeof(CharactersData.CharacterId), options[index], true);
            });

            goToTrainingButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => SceneManager.LoadScene("HomeScene"));

            // 初期表示処理.
            charactersDropdown.value = options.IndexOf(CharacterId.ToString());
            // Setting value raises onValueChanged only when the index actually changes, so the
            // listener is invoked directly to run the CharacterId setter for the first selection.
            charactersDropdown.onValueChanged.Invoke(charactersDropdown.value);

            // プロパティ変更イベントのバインド.

            point
                .TakeUntilDestroy(this)
                .DistinctUntilChanged()
                .Subscribe(point =>
                {
                    // ReactiveProperty sends its current value to a new subscriber, so this runs
                    // at once, showing the loaded value and saving it again.
                    pointText.text = string.Format("ポイント: {0:#,0}", point);
                    PlayerPrefs.SetFloat("PointItemCount", point);
                });

            ticket
                .TakeUntilDestroy(this)
                .DistinctUntilChanged()
                .Subscribe(ticket =>
                {
                    ticketText.text = string.Format("チケット: {0:#,0}", ticket);
                    PlayerPrefs.SetInt("TicketCount", ticket);
                });

            // Filtering on the (character, level) pair lets the label refresh when the character
            // changes to one with the same level.
            level
                .TakeUntilDestroy(this)
                .DistinctUntilChanged(level => (characterId, level))
                .Subscribe(level =>
                {
                    levelText.text = string.Format("{0}: Lv.{1}{2}", characterId.ToString(), level, IsMaxLevel ? "(MAX)" : string.Empty);
                    int[] characterLevel = PlayerPrefsX.GetIntArray("CharacterLevel");
                    // The level is written into the slot of the character now selected. The
                    // CharacterId setter assigns the id before it pushes the level, so the value
                    // lands in the new character's slot.
                    characterLevel[(int)CharacterId] = level;
                    PlayerPrefsX.SetIntArray("CharacterLevel", characterLevel);
                });

            exp
                .TakeUntilDestroy(this)
                .DistinctUntilChanged()
                .Subscribe(exp =>
                {
                    float[] characterEXP = PlayerPrefsX.GetFloatArray("CharacterEXP");
                    // EXP is stored per character in the same way, in the selected character's
                    // slot of the saved array.
                    characterEXP[(int)CharacterId] = exp;
                    PlayerPrefsX.SetFloatArray("CharacterEXP", characterEXP);
                });

            openedStageCount
                .TakeUntilDestroy(this)
                .DistinctUntilChanged()
                .Subscribe(openedStageCount =>
                {
                    // At 5 open stages the open button shows "-", and at 1 the close button shows
                    // "-".
                    openStageButton.GetComponentInChildren<Text>().text = openedStageCount < 5 ? string.Format("ステージ{0}を開放", openedStageCount + 1) : "-";
                    closeStageButton.GetComponentInChildren<Text>().text = openedStageCount > 1 ? string.Format("ステージ{0}を閉じる", openedStageCount) : "-";

                    bool[] stageUnlock = PlayerPrefsX.GetBoolArray("StageUnlock");
                    // Opens stage count−1 and closes the next one. For example, going from 4 to 3
                    // sets index 2 true and index 3 false and leaves the others unchanged. The
                    // stored array must be at least count long.
                    stageUnlock[openedStageCount - 1] = true;
                    if (openedStageCount < stageUnlock.Length)
                    {
                        stageUnlock[openedStageCount] = false;
                    }
                    PlayerPrefsX.SetBoolArray("StageUnlock", stageUnlock);
                });
        }
    }
}
