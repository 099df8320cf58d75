/*
 * Drives the charge weapon. Each press of the mouse button creates one main shot, and while the
 * button stays held a fan of sub shots is fired every 180 ms with 60 degrees between neighbours.
 * Update turns raw button down and up events into the reactive flag _isMouseBottonDown, and the
 * flag's subscription in Start creates the main shot. Because ReactiveProperty only publishes
 * changed values, a held button yields a single main shot. Start also adds the shared pause links:
 * SpeedChenge(0.5f) while the button is up at timeScale 1, and Resume on press.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using UniRx;
using UniRx.Triggers;
using System;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class CreateShot_Type3 : MonoBehaviour
    {
        [SerializeField] GameObject _mainShotPrefab;
        [SerializeField] GameObject _subShotPrefab;

        [SerializeField] int _shotWayCount; //子ショットの弾の発射本数
        private float _angle; //子ショットの角度
        private bool _chaged;//発射済のチェックを行う
        private GamePause _gamePause;
        private ReactiveProperty<bool> _isMouseBottonDown;

        private void CreateShot(Vector2 vector2, GameObject prefab)
        {
            PlayerShot shot = Instantiate(prefab).GetComponent<PlayerShot>();
            shot.transform.position = transform.position;
            shot.Initialize(vector2);
        }

        private void N_WayShot(GameObject prefab)
        {
            //N-way
            for (int i = 0; i < _shotWayCount; i++)
            {
                //weyの角度
                double myAngle = Mathf.Atan2(180, 0)
                    + ((double)i - ((double)_shotWayCount - 1) / 2) * _angle;

                // With three ways, the sub shots leave at 30, 90 and 150 degrees.
                var direction = new Vector2((float)Mathf.Cos((float)myAngle), (float)Mathf.Sin((float)myAngle));

                CreateShot(direction * 200, prefab);
            }
        }

        void Start()
        {
            // This must be set before the timer below can call N_WayShot.
            _angle = (Mathf.PI / 180) * 60;
            _gamePause = GamePause.getInstance();
            // The flag is created in Start, which Unity runs before the first Update, so Update
            // never sees it null.
            _isMouseBottonDown = new ReactiveProperty<bool>();
            _isMouseBottonDown.Value = false;

            //マウス押下時の判定
            _isMouseBottonDown
                .AsObservable()
                .Where(_ => _isMouseBottonDown.Value == true && _gamePause.GameStop.Value == false)
                .Subscribe(_ =>
                {
                    CreateShot(transform.position, _mainShotPrefab);
                })
                .AddTo(this);

            //マウスを押したままの場合
            Observable.Interval(TimeSpan.FromMilliseconds(180))
                .Where(_ => Input.GetMouseButton(0) && _gamePause.GameStop.Value == false)
                .Subscribe(_ =>
                {
                    N_WayShot(_subShotPrefab);
                })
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


        void Update()
        {
            // Down and up are checked separately. Pressing sets the flag true once, and releasing
            // sets it false, so the next press changes the value and emits again.
            if (Input.GetMouseButtonDown(0))
            {
                _isMouseBottonDown.Value = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                _isMouseBottonDown.Value = false;
            }
        }
    }
}
