/*
 * Unlocks the character at index 2 of the saved CharacterUnlock array in exchange for 100 tickets.
 * Whether already unlocked at Start or just bought, the button is disabled and labelled 解放済み.
 */
using UnityEngine;
using UnityEngine.UI;
using CharacterSelect = STGandDragons.Script.Training.CharacterSelect;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.Ticket
{
    public class EggButton : MonoBehaviour
    {
        private Button _button;

        [SerializeField]
        private Text _text;

        private bool[] _unlock;

        [SerializeField]
        private CharacterSelect.Dialog _dialog;

        // Start is called before the first frame update
        void Start ()
        {
            _button = GetComponent<Button> ();
            // The saved array must have at least three entries for index 2.
            _unlock = PlayerPrefsX.GetBoolArray ("CharacterUnlock");

            if (_unlock[2] == true)
            {
                Unlock ();
            }
        }

        public void OnButton ()
        {
            int ticket = PlayerPrefs.GetInt ("TicketCount");

            // Example: 130 tickets become 30 and the unlock flag is saved. With 99 tickets, only
            // the dialog and cancel sound occur.
            if (ticket >= 100)
            {
                ticket -= 100;
                PlayerPrefs.SetInt ("TicketCount" , ticket);
                _unlock[2] = true;
                // The whole cached array is written back, with index 2 set.
                PlayerPrefsX.SetBoolArray ("CharacterUnlock",_unlock);
                Unlock ();
                CommonSEController.Instance.powerUp.Play ();
            }
            else
            {
                _dialog.ShowDialogBox ("チケットが足りません");
                CommonSEController.Instance.cancel.Play ();
            }
        }

        private void Unlock ()
        {
            _button.interactable = false;
            _text.text = "解放済み";
        }
    }
}
