/*
 * Keeps the game's pause state in a BoolReactiveProperty. Start subscribes so that true sets
 * Time.timeScale to 0 and false sets it to 1. Pause and Resume set that flag, and SpeedChenge sets
 * the time scale directly. getInstance finds the component on the object named "GameStopper" and
 * caches it in a static field.
 */
using UnityEngine;
using UniRx;


namespace STGandDragons.Script
{
    public class GamePause : MonoBehaviour
    {
        private BoolReactiveProperty _isPausing;

        private static GamePause _gamePause;

        private void Awake()
        {
            _isPausing = new BoolReactiveProperty(false);
        }

        void Start()
        {
            // The property sends its current false value on subscribe, so the time scale becomes 1
            // when Start runs.
            _isPausing
                .Where(_ => _isPausing.Value == true)
                .Subscribe(_ => Time.timeScale = 0);


            _isPausing.Where(_ => _isPausing.Value == false)
                .Subscribe(_ => Time.timeScale = 1);
        }

        public BoolReactiveProperty GameStop
        {
            get { return _isPausing; }
        }

        //お話が出て止めたいと
        public void Pause()
        {
            _isPausing.Value = true;
            Debug.Log(" Class GamePause (*'-') > 一時停止しました");
         }

        public void Resume()
        {
            _isPausing.Value = false;
            // A ReactiveProperty skips setting a value it already holds, so the scale is reset
            // here as well. That undoes a SpeedChenge made while the game was not paused.
            Time.timeScale = 1;
            Debug.Log(" Class GamePause (*'-') > 一時停止/スピード変更を解除しました");
        }

        public void SpeedChenge(float _speed)
        {
            Time.timeScale = _speed;
            Debug.Log(" Class GamePause (*'-') > ゲームスピードを" + _speed + "に変更しました");
        }

        public BoolReactiveProperty IsPausing
        {
            get
            {
                return _isPausing;
            }
            set
            {
                _isPausing = value;
            }
        }

        //GamePauseを外から呼び出すときに呼ぶ
        public static GamePause getInstance()
        {
            // Unity's null check also counts a destroyed component as null, so the lookup runs
            // again after the cached object is gone.
            if (_gamePause == null)
            {
                _gamePause = GameObject.Find("GameStopper").GetComponent<GamePause>();
            }
            return _gamePause;
        }
    }
}
