/*
 * Enables the button only in debug builds. A click loads the Development scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;

namespace STGandDragons.Script.Training.Setting
{
    public class GoToDevelopmentButton : MonoBehaviour
    {
        void Awake ()
        {
            // デバッグビルドだけON
            this.gameObject.SetActive(Debug.isDebugBuild);
        }

        void Start ()
        {
            // TakeUntilDestroy ends the click subscription when this component is destroyed.
            GetComponent<Button> ().OnClickAsObservable ()
            .TakeUntilDestroy (this)
            .Subscribe (_ =>
            {
                SceneManager.LoadScene ("Development");
            });
        }
    }
}
