/*
 * Picks and spawns the player prefab for the saved character type and its level, then moves the
 * Player singleton to (0, -1, 0).
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;

namespace STGandDragons.Script.MainGame
{
    public class PlayerSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] _player;

        private int[] _level;
        private int _selectChara;
        private int _nam;

        // Use this for initialization
        void Start()
        {
            _level = PlayerPrefsX.GetIntArray("CharacterLevel");
            _selectChara = PlayerPrefs.GetInt("CharacterType");

            if(_selectChara > 0)
            {
                // Level is 1-based. Type 1 at level 1 gives 1*5 + 1 - 1 + 5 = 10, and type 2 at
                // level 3 gives 10 + 2 + 5 = 17, while type 0 uses indices 0 to 4 below.
                _nam = _selectChara * 5 + _level[_selectChara] - 1 + 5;
            }
            else
            {
                _nam = _level[_selectChara] - 1;
            }
           

            Instantiate(_player[_nam]);

            // The singleton is read right after Instantiate, which has already run the new
            // object's Awake.
            SingletonMonoBehaviour<Player>.Instance.transform.position = new Vector3(0,-1,0);
        }
    }
}
