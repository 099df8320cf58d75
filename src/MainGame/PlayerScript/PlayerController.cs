/*
 * Moves the player by the first touch's drag each frame while the game is not stopped, and clamps
 * the position to a fixed play area.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame.PlayerScript
{
    public class PlayerController : MonoBehaviour
    {
        private GamePause _gamePause;

        // Use this for initialization
        void Start()
        {
	        _gamePause = GamePause.getInstance();
        }

        void Update()
        {
            //プレイヤーの移動
            if (_gamePause.GameStop.Value == false && Input.touches.Length > 0)
            {
                //移動量
                var movement = Input.touches[0].deltaPosition / 500f;
                transform.position += new Vector3(movement.x, movement.y, 0);

                var pos = transform.position;
                // Clamping after the move keeps the player within x = -1.1 to 1.1 and y = -1.6 to
                // 1.6.
                pos.x = Mathf.Clamp(pos.x, -1.1f, 1.1f);
                pos.y = Mathf.Clamp(pos.y, -1.6f, 1.6f);
                transform.position = pos;
            }
        }
    }
}
