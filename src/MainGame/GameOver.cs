/*
 * Handles the end of a run. It detects defeat, offers a paid continue, exits to the home scene,
 * and processes a stage clear. Start subscribes to the per-frame update stream and opens the
 * game-over panel and pauses once the player's hit points reach zero. Update then enables the
 * continue button only when the ticket balance covers the current price and the game-over count is
 * within the limit. Continue, ExitButton and GameClear change shared state that the per-frame
 * filter reads: the pause flag, the player's hit points and _clear. The static getInstance exposes
 * the instance that last ran Awake.
 */
using System;
using STGandDragons.Script.Common.CommonSEController;
using STGandDragons.Script.MainGame.PlayerScript;
using STGandDragons.Script.MainGame.UI;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace STGandDragons.Script.MainGame
{
    public class GameOver : MonoBehaviour
    {
        [SerializeField] private AdSense _adSense;
        [SerializeField] private GameObject _gameOverPrefab;
        [SerializeField] private Button _ContinueButton;
        [SerializeField] private Button _exitButton;
        [SerializeField] private GameObject _gameClearPrefab;

        private GamePause _gamePause;

        private STGAnalytics _stgAnalytics;

        private bool _clear;
        private int _gameOverCount;
        private int _continuePrice;
        /// <summary>
        /// Assigned in Awake, so getInstance returns null to any caller that runs before this
        /// object wakes.
        /// </summary>
        private static GameOver _gameOver;

        private void Awake()
        {
            _gameOver = this;
        }

        // Use this for initialization
        void Start()
        {
            _clear = false;
            _gameOverCount = 0;
            _continuePrice = 1;
            _gamePause = GamePause.getInstance();
            _stgAnalytics = GetComponent<STGAnalytics>();
            //ゲームオーバー時
            this.UpdateAsObservable()
                .Where(_ => Player.Instance.HitPoint <= 0 && !_clear && !_gamePause.IsPausing.Value)
                .Subscribe(_ =>
                {
                    // The price grows by two per previous game over and is computed before the
                    // count is incremented. Counts 0, 1 and 2 give prices 1, 3 and 5.
                    _continuePrice = 1 + 2 * _gameOverCount;
                    _gameOverPrefab.SetActive(true);
                    _gamePause.Pause();
                    _gameOverCount++;
                });
        }

        // Update is called once per frame
        private void Update()
        {
            // Ticket balance and limit are checked together. After the sixth game over the count
            // is 6 and the button stays disabled, so at most five continues can be bought.
            if(_adSense.Ticket>=_continuePrice&&_gameOverCount<=5)
            {
	            _ContinueButton.interactable = true;
            }
            else
            {
                _ContinueButton.interactable = false;
            }
        }

        public void Continue()
        {
            _gameOverPrefab.SetActive(false);
            _gamePause.Resume();
            // Restoring hit points here stops the per-frame game-over filter from matching again
            // once the pause is lifted.
            Player.Instance.HitPoint = Player.Instance.MaxHitPoint;
            // The current price is deducted, and the new balance is written to PlayerPrefs under
            // "TicketCount".
            _adSense.Ticket -= _continuePrice;
            PlayerPrefs.SetInt("TicketCount", _adSense.Ticket);
            CommonSEController.Instance.powerUp.Play();
        }

        public void ExitButton()
        {
            //スコア処理
            var pointItemCount = PlayerPrefs.GetFloat("PointItemCount", 0f);
            // The run's current score is added to the "PointItemCount" total stored in
            // PlayerPrefs.
            PlayerPrefs.SetFloat("PointItemCount", pointItemCount + Score.getInstance().CurrentScore);
            
            //解析送信
            _stgAnalytics.GameOverAnalytics();
            
            Destroy(Player.Instance.gameObject);
            // Setting _clear stops the game-over filter from firing again before the scene change.
            _clear = true;
            _gamePause.Resume();
            SceneManager.LoadScene("HomeScene");
        }

        public void GameClear()
        {
            // Marking the stage cleared first keeps a later hit-point drop from opening the
            // game-over panel.
            _clear = true;
            if (null != _gameClearPrefab)
            {
                _gameClearPrefab.SetActive(true);
            }

            Observable.Timer(TimeSpan.FromSeconds(1))
                .Take(1)
                .Subscribe(_ =>
                {
                    var selectStage = PlayerPrefs.GetInt("SelectStage");

                    bool[] unlock = PlayerPrefsX.GetBoolArray("StageUnlock");
                    // The next stage is unlocked only if the stored array has that slot. With
                    // selectStage 2 and length 5, index 3 becomes true; with length 3, nothing
                    // changes.
                    if (unlock.Length > selectStage + 1)
                    {
                        unlock[selectStage + 1] = true;
                        PlayerPrefsX.SetBoolArray("StageUnlock", unlock);
                    }
                    
                    Debug.Log("GameOver (*'-')> ステージクリアしました");
                })
                .AddTo(this);

            Observable.Timer(TimeSpan.FromSeconds(3))
                .Take(1)
                .Subscribe(_ =>
                {
                    //スコア処理
                    var pointItemCount = PlayerPrefs.GetFloat("PointItemCount", 0f);
                    PlayerPrefs.SetFloat("PointItemCount", pointItemCount + Score.getInstance().CurrentScore);
                    //解析送信
                    _stgAnalytics.GameOverAnalytics();
                    
                    // Resumes the game before destroying the player and loading the home scene, 3
                    // s after the clear.
                    _gamePause.Resume();
                    Destroy(Player.Instance.gameObject);
                    SceneManager.LoadScene("HomeScene");
                })
                .AddTo(this);
        }

        public bool Clear
        {
            get => _clear;
        }

        public int GameOverCount
        {
            get => _gameOverCount;
        }

        public int ContinuePrice
        {
            get => _continuePrice;
        }

        public static GameOver getInstance()
        {
            return _gameOver;
        }
    }
}
