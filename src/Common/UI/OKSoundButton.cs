/*
 * Plays the shared OK sound on each click of this object's Button; the CommonSEController instance
 * must already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Common.UI
{
    public class OKSoundButton : MonoBehaviour
    {
        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(CommonSEController.CommonSEController.Instance.ok.Play);
        }
    }
}
