/*
 * Charges a shot. While the mouse button is held, the shot follows the player, grows, and adds
 * power to the sibling PlayerShot each frame. On release it climbs upward on its own. _chaged
 * latches true on the first frame the button is not held, so a later press never pulls the shot
 * back to the player.
 */
using UnityEngine;
using UniRx;
using STGandDragons.Script.MainGame.PlayerScript.Shot;
using STGandDragons.Script.MainGame.PlayerScript;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class PlayerShotType3 : MonoBehaviour
    {
        [SerializeField] float _shotMaxSize; //ショットの最大の大きさ
        [SerializeField] float _shotMinPower; //ショット自体の最小の強さ

        private Player _player; //自機のクラスを取得用
        private PlayerShot _playerShot; //ショットの威力を取得用
        private bool _chaged; //発射できるかのチェック

        void Start()
        {
            _playerShot = GetComponent<PlayerShot>();
            _chaged = false;
            _player = SingletonMonoBehaviour<Player>.Instance;

            //チャージ中のSE
            if(!SEController.Instance.playerCharging.isPlaying)
            {
                // The charging sound starts only if it is not already playing, so a second charge
                // shot does not restart it.
                SEController.Instance.playerCharging.Play();
            }
        }


        void Update()
        {
            //発射前の移動処理
            if (Input.GetMouseButton(0) && _chaged == false)
            {
                // 位置同期
                transform.position = new Vector3(_player.transform.position.x, _player.transform.position.y + 0.5f,
                    _player.transform.position.z);

                // Growth stops once the x scale reaches _shotMaxSize. Going from scale 1 to a
                // maximum of 2 takes about ten frames, each adding _shotMinPower to ThermalPower,
                // so power grows with hold time up to the cap.
                if (transform.localScale.x < _shotMaxSize)
                {
                    transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
                    _playerShot.ThermalPower += _shotMinPower;
                }
            }
            else
            {
                //発射後の移動処理
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f,
                    transform.position.z);

                //マウスUP時の処理
                if (!_chaged)
                {
                    // チャージ音をとめる
                    SEController.Instance.playerCharging.Stop();
                    // チャージ後の弾の発射音を鳴らす
                    SEController.Instance.playerChargeShoot.Play();
                }

                _chaged = true;
            }
        }
    }
}
