/*
 * Shows the selected character's sprite, chosen from the saved character type and that type's
 * saved level. The sprite is set once in Start and again whenever ExpBer reports a level-up
 * through LevelUpImgChange.
 */
using UnityEngine;

namespace STGandDragons.Script.Training.Home
{
    public class CharacterImg : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] _charaImage;

        private SpriteRenderer _spriteRenderer;

        private int _charaType;

        private int[] _saveDataLevel;

        void Start ()
        {
            _spriteRenderer = GetComponent<SpriteRenderer> ();
            _charaType = PlayerPrefs.GetInt ("CharacterType", 0);
            _saveDataLevel = PlayerPrefsX.GetIntArray ("CharacterLevel");

            if (_charaType > 0)
            {
                // Non-zero types skip an extra block of five slots: type 1 at level 3 gives 1*5 +
                // 3 - 1 + 5 = 12.
                _spriteRenderer.sprite = _charaImage[_charaType * 5 + _saveDataLevel[_charaType] - 1 + 5];
            }
            else
            {
                _spriteRenderer.sprite = _charaImage[_saveDataLevel[_charaType] - 1];
            }
        }

        //キャラクターのImgを変更する処理
        public void LevelUpImgChange (int _level)
        {
            int newImage;
            if (_charaType > 0)
            {
                // This must match the index rule in Start so that a level-up picks the same sprite
                // a reload would.
                newImage = _charaType * 5 + _level - 1 + 5;
            }
            else
            {
                // Type 0 maps level n straight to slot n-1, so level 1 is the first sprite.
                newImage = _level - 1;
            }

            _spriteRenderer.sprite = _charaImage[newImage];
        }
    }
}
