/*
 * Counts taps on the credit button. After the 31st tap, it hides the credit area and shows two
 * buttons that write fixed coin and ticket counts into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.Training.Setting
{
    public class DebugButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject _pointItemButton;
        [SerializeField]
        private GameObject _ticketButton;
        [SerializeField]
        private GameObject _creditArea;

        private int _tapCount;

        //クレジットのボタンを31回押したら表示される
        public void OnDebugButton ()
        {
            _tapCount += 1;
        }

        //50000のコインが手に入る
        public void PointItemButton ()
        {
            // This replaces the saved count rather than adding to it.
            PlayerPrefs.SetFloat ("PointItemCount", 50000);
        }

        //100枚のチケットが手に入る
        public void TicketButton ()
        {
            PlayerPrefs.SetInt ("TicketCount", 100);
        }

        void Update ()
        {
            // The count is checked every frame. Once it passes 30 it stays there, so the swap is
            // reapplied each frame.
            if (_tapCount > 30 )
            {
                _creditArea.SetActive (false);
                _pointItemButton.SetActive (true);
                _ticketButton.SetActive (true);
            }
        }
    }
}
