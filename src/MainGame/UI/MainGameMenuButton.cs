/*
 * Handles the in-game menu button and the pause menu's buttons. Update makes the button
 * non-interactable once the stage is cleared. Opening and closing toggle the pause menu object and
 * call Pause or Resume on the shared GamePause. The reset and home actions add the run's score to
 * the saved PointItemCount total, resume, and destroy the Player singleton's object before loading
 * the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using STGandDragons.Script.MainGame;
using STGandDragons.Script.MainGame.PlayerScript;

namespace STGandDragons.Script.MainGame.UI
{
    public class MainGameMenuButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject _pasueMenuPrefab;

        private GamePause _gamePause;
        private GameOver _gameOver;
        private Button _button;

        // Use this for initialization
        void Start()
        {
            _gamePause = GamePause.getInstance();
            _gameOver = GameOver.getInstance();
            _button = GetComponent<Button>();
        }

        void Update()
        {
            if(_button.interactable == true && _gameOver.Clear == true)
            {
                _button.interactable = false;
            }
        }

        public void OnTapOpenMenuButton()
        {
            _pasueMenuPrefab.SetActive(true);
            _gamePause.Pause();
        }

        public void OnTapCloseMenuButton()
        {
            _pasueMenuPrefab.SetActive(false);
            _gamePause.Resume();
        }

        public void OnTapResetButton()
        {
            float pointItemCount = PlayerPrefs.GetFloat("PointItemCount", 0);

            // Score is added as a float, so any fractional points from Score stay in the saved
            // total.
            PlayerPrefs.SetFloat("PointItemCount", pointItemCount + Score.getInstance().CurrentScore);
            //ポーズを解除しないと次のシーンでもポーズしたままになってしまう
            _gamePause.Resume();
            Destroy(SingletonMonoBehaviour<Player>.Instance.gameObject);

            // Stage indices are 0-based, so a saved SelectStage of 0 reloads Stage1Scene.
            int stage = PlayerPrefs.GetInt("SelectStage");
            //選択中のステージのシーンを読み込み直す
            SceneManager.LoadScene("Stage"+(stage+1) + "Scene");
        }

        public void OnBackHomeButton()
        {
            float pointItemCount = PlayerPrefs.GetFloat("PointItemCount", 0);

            PlayerPrefs.SetFloat("PointItemCount", pointItemCount + Score.getInstance().CurrentScore);
            //ポーズを解除しないと次のシーンでもポーズしたままになってしまう
            _gamePause.Resume();
            Destroy(SingletonMonoBehaviour<Player>.Instance.gameObject);
            //ホーム画面に戻る
            SceneManager.LoadScene("HomeScene");
        }
    }
}
