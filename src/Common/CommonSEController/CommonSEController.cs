/*
 * Singleton holding the shared sound-effect AudioSources that UI buttons play; its Start also sets
 * the target frame rate to 60.
 */
using UnityEngine;

namespace STGandDragons.Script.Common.CommonSEController
{
    public class CommonSEController : SingletonMonoBehaviour<CommonSEController>
    {
        public AudioSource ok;

        public AudioSource cancel;

        public AudioSource expUp;

        public AudioSource levelUp;

        public AudioSource powerUp;

        public AudioSource exchangeCoin;

        private void Start()
        {
            Application.targetFrameRate = 60;
        }
    }
}
