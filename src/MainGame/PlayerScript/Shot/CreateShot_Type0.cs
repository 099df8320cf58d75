/*
 * Fires a fan of player bullets upward while the mouse button is held, with a fixed 22.5-degree
 * gap between neighbouring bullets. Start wires three streams to the shared GamePause. A 160 ms
 * timer calls N_WayShot while the button is held and the game is not stopped. A per-frame check
 * calls SpeedChenge(0.5f) whenever the button is up and timeScale is exactly 1. Another per-frame
 * check calls Resume on the frame the button goes down.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using UniRx;
using UniRx.Triggers;
using System;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class CreateShot_Type0 : MonoBehaviour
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
                //weyの角度
                double myAngle = Mathf.Atan2(180, 0)
                    + ((double)i - ((double)_shotWayCount - 1) / 2) * _angle;

                // Bullet i is turned away from straight up (Atan2(180, 0) = π/2) by its distance
                // from the fan centre times _angle. With three ways that gives 67.5, 90 and 112.5
                // degrees, and an even count leaves no bullet on the centre line.
                var direction = new Vector2((float)Mathf.Cos((float)myAngle), (float)Mathf.Sin((float)myAngle));

                // Every bullet gets speed 200 here, before the 1/60 scale applied in PlayerShot.
                CreateShot(direction * 200);
            }
            // 弾の発射音を鳴らす
            SEController.Instance.playerShoot.Play();
        }

        void Start()
        {
            // This is 22.5 degrees in radians. It must be set before the timer below can call
            // N_WayShot.
            _angle = (Mathf.PI / 180) * 22.5f;

            _gamePause = GamePause.getInstance();

            //マウスを押したままの場合
            Observable.Interval(TimeSpan.FromMilliseconds(160))
                .Where(_ => Input.GetMouseButton(0) && _gamePause.GameStop.Value == false)
                .Subscribe(_ => N_WayShot())
                .AddTo(this);
            //発射時スロウ
            this.UpdateAsObservable()
                .Where(_ => _gamePause.GameStop.Value == false && Input.GetMouseButton(0) == false && Time.timeScale == 1)
                .Subscribe(_ => { _gamePause.SpeedChenge(0.5f); });
            //タッチ開始時
            this.UpdateAsObservable()
                .Where(_ => _gamePause.GameStop.Value == false && Input.GetMouseButtonDown(0))
                .Subscribe(_ => _gamePause.Resume());
        }

    }
}
