/*
 * Loads the first stage scene when tapped, whatever stage was played.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace STGandDragons.Script.MainGame.UI
{
    public class ClearMenuButton : MonoBehaviour
    {

        public void OnTapResetButton()
        {
            SceneManager.LoadScene("Stage1Scene");
        }
    }
}
