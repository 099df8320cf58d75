/*
 * Drives the experience slider for the selected character. Start loads the character table from
 * JSON, restores the saved level and experience, and sets the slider maximum to the experience
 * needed for the next level. TrainingButton pours experience into the same slider. Each frame,
 * Update checks whether the slider is full; if so, it raises the level, swaps the sprite through
 * CharacterImg, and saves the new level with experience reset to zero. LevelUi and TrainingButton
 * read LevelMax to stop showing or adding progress.
 */
using UnityEngine;
using UnityEngine.UI;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.Home
{
    public class ExpBer : MonoBehaviour
    {
        [SerializeField]
        private CharacterImg _characterImg;
        [SerializeField]
        private TextAsset charactersDataJson;
        [SerializeField]
        private ParticleSystem _effect;

        private Slider _expBer;
        private int _characterLevel;
        private int _maxValue;
        private bool _levelMax;
        private CharactersData.CharacterId _characterId;
        private int[] _saveDataLevel;
        private float[] _saveDataEXP;
        private int _saveDataType;
        public int CharacterLevel
        {
            get { return _characterLevel; }
        }

        public bool LevelMax
        {
            get { return _levelMax;}
        }

        private void Start ()
        {
            _expBer = GetComponent<Slider> ();
            // The table has to be loaded before any GetRequiredExpToNextLevel or GetMaxLevel call
            // below.
            CharactersData.LoadFromJson (charactersDataJson.text);
            _saveDataLevel = PlayerPrefsX.GetIntArray ("CharacterLevel");
            _saveDataEXP = PlayerPrefsX.GetFloatArray ("CharacterEXP");
            _saveDataType = PlayerPrefs.GetInt ("CharacterType");
            _characterLevel = _saveDataLevel[_saveDataType];
            // The saved type number is cast to the enum, and its name is the key used to look up
            // the table.
            _characterId = (CharactersData.CharacterId) _saveDataType;
            _maxValue = CharactersData.GetRequiredExpToNextLevel (_characterId.ToString (), _characterLevel);
            _expBer.maxValue = _maxValue;
            _levelMax = false;
            _expBer.value = _saveDataEXP[_saveDataType];

            //レベルがMAXの時に、経験値バーの値もMAXにする
            if (_characterLevel >= CharactersData.GetMaxLevel (_characterId.ToString ()))
            {
                // At max level the bar is drawn full. That also makes Update's full check pass on
                // the first frame, so _levelMax gets set.
                _expBer.value = _maxValue;
            }
        }

        private void Update ()
        {
            if (_expBer.value >= _maxValue)
            {
                if (_characterLevel < CharactersData.GetMaxLevel (_characterId.ToString ()))
                {
                    CommonSEController.Instance.levelUp.Play ();
                    _effect.Play ();
                    Debug.Log ("ExpBer (*'-')> レベルアップしました！\n" + 
                    "Level :" + _characterLevel + "\n" + "EXP :" + _expBer.value + "\n" + "MaxEXP :" + _maxValue);

                    // The level is raised before the next requirement is fetched, so the new
                    // maximum, the sprite and the saved level all use the new level.
                    _characterLevel++;

                    _maxValue = CharactersData.GetRequiredExpToNextLevel (_characterId.ToString (), _characterLevel);
                    _expBer.maxValue = _maxValue;
                    _expBer.value = 0;

                    //画像を変更する
                    _characterImg.LevelUpImgChange (_characterLevel);

                    // Only this character's entries in the saved arrays change; other characters
                    // keep their values.
                    _saveDataLevel[_saveDataType] = _characterLevel;
                    PlayerPrefsX.SetIntArray ("CharacterLevel", _saveDataLevel);

                    _saveDataEXP[_saveDataType] = _expBer.value;
                    PlayerPrefsX.SetFloatArray ("CharacterEXP", _saveDataEXP);
                }
                
                // This runs even when no level-up happened, so a character already at max level at
                // load is flagged here.
                if (_characterLevel >= CharactersData.GetMaxLevel (_characterId.ToString ()))
                {
                    _levelMax = true;
                    _expBer.value = _maxValue;
                }
            }
        }
    }
}
