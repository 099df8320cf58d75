/*
 * Refreshes a ticket label every frame from the referenced AdSense's Ticket value. A direct call
 * to UpdateUITicet with a different count is overwritten on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.MainGame.UI
{
    public class TicketCount : MonoBehaviour
    {
        [SerializeField]
        private AdSense _adSense;

        private Text _text;

        void Start()
        {
            _text = GetComponent<Text>();
        }

        void Update()
        {
            UpdateUITicet(_adSense.Ticket);
        }

        public void UpdateUITicet(int _count)
        {
            _text.text = "所持数: " + _count.ToString() + "枚";
        }
    }
}
