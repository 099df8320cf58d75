/*
 * Asks for confirmation before erasing the save. OK wipes PlayerPrefs and returns to the Title
 * scene, and Cancel just hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace STGandDragons.Script.Training.Setting
{
    public class SaveDelete : MonoBehaviour
    {
        [SerializeField]
        private GameObject _window;

        //クリックでウィンドウ表示
        public void OnDeleteButton ()
        {
            _window.SetActive (true);
        }

        //データ消去 :はい
        public void OKDeleteButton ()
        {
            // DeleteAll removes every PlayerPrefs key, including levels, experience, coins,
            // tickets and unlock flags.
            PlayerPrefs.DeleteAll ();
            //データを削除した後にタイトルへ戻る
            SceneManager.LoadScene ("Title");

        }

        //データ消去 :キャンセル
        public void CancelButton ()
        {
            //ウィンドウを非表示にして戻る
            _window.SetActive (false);
        }
    }
}
