/*
 * Sells item-drop levels for tickets, up to level 5. Both the ticket count and the level live in
 * PlayerPrefs. OnButton and Price re-read them before use, so purchases made elsewhere are
 * reflected. Price sets the cost from the current level and updates its label. At level 5 or
 * above, the button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using CharacterSelect = STGandDragons.Script.Training.CharacterSelect;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.Ticket
{
    public class DropLevelUpButton : MonoBehaviour
    {
        private int _ticketCount;
        private int _itemDropLevel;

        [SerializeField]
        private CharacterSelect.Dialog _dialog;
        [SerializeField]
        private Text _levelText;
        [SerializeField]
        private Text _priceText;

        private Button _button;

        /// <summary>
        /// This is only a default; Price overwrites it in Start before any purchase.
        /// </summary>
        private int _price = 10;

        // Start is called before the first frame update
        private void Start ()
        {
            _button = GetComponent<Button> ();
            _itemDropLevel = PlayerPrefs.GetInt ("ItemDropLevel",0);
            // Price also reloads _itemDropLevel from PlayerPrefs, so the check below uses that
            // value.
            Price ();

            if (_itemDropLevel >= 5)
            {
                _button.interactable = false;
                _levelText.text =  "Lv: MAX";
            }
            else
            {
                _levelText.text =  "Lv: " + _itemDropLevel.ToString ();
            }
        }

        public void OnButton ()
        {
            // Tickets are re-read here because other buttons also spend or grant them.
            _ticketCount = PlayerPrefs.GetInt ("TicketCount");
            _itemDropLevel = PlayerPrefs.GetInt ("ItemDropLevel");

            // Example: at level 2 with 50 tickets, the price is 40, leaving 10 tickets and level
            // 3. Price then shows 60.
            if (_ticketCount >= _price)
            {
                _ticketCount -= _price;
                PlayerPrefs.SetInt ("TicketCount", _ticketCount);
                _itemDropLevel += 1;
                PlayerPrefs.SetInt ("ItemDropLevel",_itemDropLevel);

                // This has to run after the new level is saved, because Price reads the level back
                // from PlayerPrefs.
                Price ();

                if (_itemDropLevel >= 5)
                {
                    _levelText.text = "Lv: Max";
                    _button.interactable = false;
                }
                else
                {
                    _levelText.text = "Lv: " + _itemDropLevel.ToString ();
                }
                CommonSEController.Instance.powerUp.Play ();
            }
            else
            {
                // With too few tickets, nothing is saved and the level stays the same.
                _dialog.ShowDialogBox ("チケットが足りません");
                CommonSEController.Instance.cancel.Play ();
            }
        }

        private void Price ()
        {
            _itemDropLevel = PlayerPrefs.GetInt ("ItemDropLevel");

            // Price by current level: 0→10, 1→25, 2→40, 3→60, 4→100 tickets. At 5 or above the
            // last price, 100, is shown, but the button is disabled.
            if (_itemDropLevel == 0)
            {
                _price = 10;
            }
            if (_itemDropLevel == 1)
            {
                _price = 25;
            }
            if (_itemDropLevel == 2)
            {
                _price = 40;
            }
            if (_itemDropLevel == 3)
            {
                _price = 60;
            }
            if (_itemDropLevel >= 4)
            {
                _price = 100;
            }
            
            _priceText.text = _price + "枚";
        }
    }
}
