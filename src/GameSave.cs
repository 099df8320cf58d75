/*
 * Runs when the object wakes and brings the saved progress arrays up to size. The level, EXP and
 * unlock arrays grow to _charaCount, and the stage-unlock array grows to 5. A stored array that is
 * too short is replaced by a new one filled with defaults: level 1, EXP 0, and only the first
 * character and first stage unlocked. The old entries are then copied over it and the result is
 * saved. Arrays that are already long enough are neither read further nor rewritten, so stored
 * values always win over the defaults.
 */
using UnityEngine;

namespace STGandDragons.Script
{
    public class GameSave : MonoBehaviour
    {
        [SerializeField]
        private int _charaCount;

        private int[] _saveDataLevel;

        private float[] _saveDataEXP;

        private bool[] _saveDataCharaUnlock;

        private bool[] _saveDataStageUnlock;

        private string _saveDataAdShowTime;

        private void Awake()
        {
            _saveDataLevel = PlayerPrefsX.GetIntArray("CharacterLevel");
            _saveDataEXP = PlayerPrefsX.GetFloatArray("CharacterEXP");
            _saveDataCharaUnlock = PlayerPrefsX.GetBoolArray("CharacterUnlock");
            _saveDataStageUnlock = PlayerPrefsX.GetBoolArray("StageUnlock");

            //セーブデータにキャラクター数分レベルがなかったら新しいキャラクター追加で配列の中身ふやしといて
            if (_saveDataLevel.Length < _charaCount)
            {
                // This allocation is kept only when there is no old data, and in that case nothing
                // is copied from it.
                int[] _buffer = new int[_charaCount];
                bool _storingData = false;
                //入ってるデータを他の箱（配列）に保存。次に拡張用キャラクターのレベルを１で初期化
                if (_saveDataLevel.Length > 0)
                {
                    _buffer = _saveDataLevel;
                    _storingData = true;
                }

                // For example, a stored [3, 7] with _charaCount 4 becomes [1, 1, 1, 1] and then
                // [3, 7, 1, 1].
                _saveDataLevel = new int[_charaCount];
                //全部レベル一で初期化
                for (int i = 0; i < _charaCount; i++)
                {
                    _saveDataLevel[i] = 1;
                }

                if (_storingData == true)
                {
                    for (int k = 0; k < _buffer.Length; k++)
                    {
                        _saveDataLevel[k] = _buffer[k];
                    }

                }

                //上書き
                PlayerPrefsX.SetIntArray("CharacterLevel", _saveDataLevel);

                // The ad-button flag is turned on whenever the level array had to grow, as on a
                // first run with no save.
                PlayerPrefsX.SetBool("AdSenceButton", true);
            }

            if (_saveDataEXP.Length < _charaCount)
            {
                float[] _buffer = new float[_charaCount];
                bool _storingData = false;
                if (_saveDataEXP.Length > 0)
                {
                    _buffer = _saveDataEXP;
                    _storingData = true;
                }

                _saveDataEXP = new float[_charaCount];
                for (int i = 0; i < _charaCount; i++)
                {
                    _saveDataEXP[i] = 0;
                }

                if (_storingData == true)
                {
                    for (int k = 0; k < _buffer.Length; k++)
                    {
                        _saveDataEXP[k] = _buffer[k];
                    }
                }

                PlayerPrefsX.SetFloatArray("CharacterEXP", _saveDataEXP);
            }

            if (_saveDataCharaUnlock.Length < _charaCount)
            {
                bool[] _buffer = new bool[_charaCount];
                bool _storingData = false;
                if (_saveDataCharaUnlock.Length > 0)
                {
                    _buffer = _saveDataCharaUnlock;
                    _storingData = true;
                }

                _saveDataCharaUnlock = new bool[_charaCount];
                for (int i = 0; i < _charaCount; i++)
                {
                    _saveDataCharaUnlock[i] = false;
                }
                // The first character starts unlocked, but copied old values overwrite this. For
                // example, a stored [true, false] with _charaCount 3 becomes [true, false, false].
                _saveDataCharaUnlock[0] = true;

                if (_storingData == true)
                {
                    for (int k = 0; k < _buffer.Length; k++)
                    {
                        _saveDataCharaUnlock[k] = _buffer[k];
                    }
                }

                //上書き
                PlayerPrefsX.SetBoolArray("CharacterUnlock", _saveDataCharaUnlock);
            }

            //ステージの最大数は5で固定
            if (_saveDataStageUnlock.Length<5)
            {
                // Same growth step for stages, but with a fixed length of 5.
                bool[] _buffer = new bool[5];
                bool _storingData = false;
                if(_saveDataStageUnlock.Length > 0)
                {
                    _buffer = _saveDataStageUnlock;
                    _storingData = true;
                }

                _saveDataStageUnlock = new bool[5];
                //全部アンロック解除で初期化
                for (int i = 0; i < 5; i++)
                {
                    _saveDataStageUnlock[i] = false;
                }
                // With no save, the result is [true, false, false, false, false]: only the first
                // stage is open.
                _saveDataStageUnlock[0] = true;

                if (_storingData == true)
                {
                    for (int k = 0; k < _buffer.Length; k++)
                    {
                        _saveDataStageUnlock[k] = _buffer[k];
                    }
                }

                //上書き
                PlayerPrefsX.SetBoolArray("StageUnlock", _saveDataStageUnlock);
            }

        }
    }
}
