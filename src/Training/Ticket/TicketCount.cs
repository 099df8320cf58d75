using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.Training.Ticket
{
    public class TicketCount : MonoBehaviour
    {
        private Text _text;

        private int _saveDataTicketCount;

        // Start is called before the first frame update
        private void Start ()
        {
            _text = GetComponent<Text> ();
        }

        // Update is called once per frame
        void Update ()
        {
            // Read every frame so purchases and debug rewards show up without any notification.
            _saveDataTicketCount = PlayerPrefs.GetInt ("TicketCount");
            _text.text = "所持数: " + _saveDataTicketCount + "枚";
        }
    }
}
