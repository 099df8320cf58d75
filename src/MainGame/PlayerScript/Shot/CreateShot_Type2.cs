/*
 * Sprays player bullets upward every 60 ms while the mouse button is held and the game is not
 * stopped, with a random spread on every volley. It plays its own shot sound once per volley, and
 * unlike the other emitters it adds no slow-down or resume handling.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using UniRx;
using UniRx.Triggers;
using System;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class CreateShot_Type2 : MonoBehaviour
    {
        [SerializeField]
        private GameObject _shotPrefab;

        [SerializeField]
        private int _shotWayCount;//弾の発射本数

        private float _angle;//角度

        private GamePause _gamePause;

        private void CreateShot(Vector2 vector2)
        {

            PlayerShot shot = Instantiate(_shotPrefab).GetComponent<PlayerShot>();

            shot.transform.position = transform.position;
            shot.Initialize(vector2);

        }

        private void N_WayShot()
        {
            //N-way
            for (int i = 0; i < _shotWayCount; i++)
            {
                // A new step is drawn for each bullet, within ±0.314159274 radians. Bullet i is
                // placed at its distance from the fan centre times that step, so with three ways
                // the middle bullet always goes straight up and the outer two land anywhere within
                // that range on either side.
                _angle = UnityEngine.Random.Range(0.314159274f, -0.314159274f);

                //weyの角度
                double myAngle = Mathf.Atan2(180, 0)
                    + ((double)i - ((double)_shotWayCount - 1) / 2) * _angle;

                var direction = new Vector2((float)Mathf.Cos((float)myAngle), (float)Mathf.Sin((float)myAngle));

                CreateShot(direction * 200);
            }
            SEController.Instance.playerMofuShoot.Play();
        }

        void Start()
        {
            _gamePause = GamePause.getInstance();

            //マウスを押したままの場合
            Observable.Interval(TimeSpan.FromMilliseconds(60))
                .Where(_ => Input.GetMouseButton(0) && _gamePause.GameStop.Value == false)
                .Subscribe(_ => N_WayShot())
                .AddTo(this);
        }

    }
}
