/*
 * Keeps one home BGM object alive across scene loads. A later copy destroys itself in Awake. When
 * a scene named "Stage" + N + "Scene" loads, for any N from 0 to _stageCount, the music is muted
 * and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace STGandDragons.Script.Training.Home
{
    public class HomeBGMController : MonoBehaviour
    {
        private static HomeBGMController instance
        {
            get
            {
                // Resolved lazily: the first access finds an existing HomeBGMController in the
                // loaded scenes and caches it.
                return _instance ?? (_instance = FindObjectOfType<HomeBGMController> ());
            }
        }

        private static HomeBGMController _instance = null;

        [SerializeField]
        private int _stageCount;

        private AudioSource _audioSource;

        void Awake ()
        {
            // A copy placed in a reloaded home scene meets the cached instance here and is
            // destroyed. Its Start never runs, so it never subscribes to sceneLoaded.
            if (this != instance)
            {
                Destroy (gameObject);
                return;
            }

            DontDestroyOnLoad (gameObject);
        }

        private void OnDestroy ()
        {
            // Unsubscribing stops the static sceneLoaded event from calling into a destroyed
            // object.
            SceneManager.sceneLoaded -= OnSceneLoaded;
            if (this == instance)
            {
                _instance = null;
            }
        }

        void Start ()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            _audioSource = GetComponent<AudioSource> ();
        }

        //シーン移動したときに呼ばれるメソッド
        void OnSceneLoaded (Scene scene, LoadSceneMode mode)
        {
            //ステージ数分までのシーン名の最後に数字を加えた時にBGMを停止とデータを削除する
            for (int i = 0; _stageCount >= i; i++)
            {
                // The loop is inclusive: with _stageCount 5 it checks Stage0Scene through
                // Stage5Scene.
                if (scene.name == "Stage" + i.ToString () + "Scene" && _audioSource != null)
                {
                    _audioSource.mute = true;
                    Destroy (gameObject);
                }
            }
        }
    }
}
