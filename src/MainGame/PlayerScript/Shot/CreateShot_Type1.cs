/*
 * Fires a row of parallel bullets straight up every 60 ms while the mouse button is held and the
 * game is not stopped, playing the laser shot sound once per volley. The row is spread sideways
 * rather than by angle. Start adds the same pause links as the fan emitters: SpeedChenge(0.7f)
 * while the button is up at timeScale 1, and Resume on press.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using UniRx;
using UniRx.Triggers;
using System;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class CreateShot_Type1 : MonoBehaviour
    {
        [SerializeField]
        private GameObject _shotPrefab;

        [SerializeField]
        private int _shotWayCount;

        private GamePause _gamePause;

        /// <summary>ストレートの弾道</summary>
        private void StraightShot()
        {
            for (int i = 0; i < _shotWayCount; i++)
            {
               
                PlayerShot shot = Instantiate(_shotPrefab).GetComponent<PlayerShot>();

                // The spread term is multiplied by 0, so every bullet's angle is Atan2(180, 0) =
                // π/2, straight up.
                double myAngle = Mathf.Atan2(180, 0)
                       + ((double)i - ((double)_shotWayCount - 1) / 2) * 0;

                // Integer division runs before the float conversion. With 3 ways, i = 0, 1, 2
                // gives 1, 0, -1; with 4 ways it gives 2, 1, 0, -1, so an even count leans to the
                // right.
                float shotCount = _shotWayCount / 2 - i;  
                // Each step becomes 0.1 world units of horizontal offset from the emitter.
                shotCount *= 0.1f;

                shot.transform.position = new Vector3(transform.position.x + shotCount, transform.position.y, transform.position.z);
                shot.Initialize(new Vector2((float)Mathf.Cos((float)myAngle), (float)Mathf.Sin((float)myAngle)) * 200);
            }
            SEController.Instance.playerLaserShoot.Play();
        }


        void Start()
        {
            _gamePause = GamePause.getInstance();

            //マウスを押したままの場合
            Observable.Interval(TimeSpan.FromMilliseconds(60))
                .Where(_ => Input.GetMouseButton(0) && _gamePause.GameStop.Value == false)
                .Subscribe(_ => StraightShot())
                .AddTo(this);
            //発射時スロウ
            this.UpdateAsObservable()
                .Where(_ => _gamePause.GameStop.Value == false && Input.GetMouseButton(0) == false && Time.timeScale == 1)
                .Subscribe(_ => { _gamePause.SpeedChenge(0.7f); });
            //タッチ開始時
            this.UpdateAsObservable()
                .Where(_ => _gamePause.GameStop.Value == false && Input.GetMouseButtonDown(0))
                .Subscribe(_ => _gamePause.Resume());
        }

    }
}
