/*
 * Provides menu bar buttons that each load a fixed scene by name. Every button goes through
 * LoadSceneIfNeeded, which compares the name with the active scene and does nothing when they
 * match. As a result, tapping the current screen's button does not reload it or reset its state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace STGandDragons.Script
{
    public class MenuBer : MonoBehaviour
    {
        public void HomeButton()
        {
            LoadSceneIfNeeded("HomeScene");
        }

        public void CharaChangeButton()
        {
            LoadSceneIfNeeded("CharacterSelectScene");
        }

        public void ShootingButton()
        {
            LoadSceneIfNeeded("StageSelectScene");
        }

        public void TicketButton()
        {
            LoadSceneIfNeeded("TicketScene");
        }

        public void SettingButton()
        {
            LoadSceneIfNeeded("SettingScene");
        }

        public void ReturnTitleButton()
        {
            LoadSceneIfNeeded("Title");
        }

        //同じ画面への移動を防ぐ
        private void LoadSceneIfNeeded(string sceneName)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != sceneName)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            }
        }
    }
}
