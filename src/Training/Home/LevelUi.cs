/*
 * Shows the selected character's level. Until ExpBer reports the max level, it shows the saved
 * level, re-read every frame; after that it shows "Max".
 */
using UnityEngine;
using TMPro;

namespace STGandDragons.Script.Training.Home
{
    public class LevelUi : MonoBehaviour
    {
        [SerializeField]
        private ExpBer _expBer;

        private TextMeshProUGUI _uiText;
        private int[] _saveDataLevel;
        private int _saveDataType;

        void Start ()
        {
            _uiText = GetComponent<TextMeshProUGUI> ();
            _saveDataLevel = PlayerPrefsX.GetIntArray ("CharacterLevel");
            _saveDataType = PlayerPrefs.GetInt ("CharacterType");
        }

        void Update ()
        {
            if (!_expBer.LevelMax)
            {
                // The arrays are read again each frame because ExpBer writes the new level to
                // PlayerPrefs on level-up, and a copy cached in Start would go stale.
                _saveDataLevel = PlayerPrefsX.GetIntArray ("CharacterLevel");
                _saveDataType = PlayerPrefs.GetInt ("CharacterType");
                _uiText.text = "Level : " + _saveDataLevel[_saveDataType];
            }
            else if (_expBer.LevelMax)
            {
                _uiText.text = "Level : Max";
            }
        }
    }
}
