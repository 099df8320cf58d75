/*
 * Exchanges 5 tickets for the number of coins set in _pointItem, reading and writing both values
 * directly in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using CharacterSelect = STGandDragons.Script.Training.CharacterSelect;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.Ticket
{
    public class ScoreItemButton : MonoBehaviour
    {
        [SerializeField]
        private CharacterSelect.Dialog _dialog;
        [SerializeField]
        private int _pointItem;

        private int _ticketCount;
        private float _saveDataPointItem;

        public void OnButton ()
        {
            _ticketCount = PlayerPrefs.GetInt ("TicketCount");
            // A missing coin key counts as 0.
            _saveDataPointItem = PlayerPrefs.GetFloat ("PointItemCount", 0);

            // Example: 12 tickets and 100.5 coins with _pointItem 300 become 7 tickets and 400.5
            // coins.
            if (_ticketCount >= 5)
            {
                _ticketCount -= 5;
                PlayerPrefs.SetInt ("TicketCount",_ticketCount);
                PlayerPrefs.SetFloat ("PointItemCount", _saveDataPointItem + _pointItem);
                CommonSEController.Instance.exchangeCoin.Play ();
            }
            else
            {
                _dialog.ShowDialogBox ("チケットが足りません");
                CommonSEController.Instance.cancel.Play ();
            }
        }
    }
}
