/*
 * Holds the coin count in memory. It is loaded in Start, shown rounded down each frame, and
 * written back only when SavePointItem is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.Training.Home
{
    public class PointItem : MonoBehaviour
    {
        public float PointItemCount{
            get { return _pointItem; }
            set { _pointItem = value; }
        }

        private Text _pointItemText;
        private float _pointItem;

        void Start ()
        {
            _pointItemText = GetComponent<Text> ();
            _pointItem = PlayerPrefs.GetFloat ("PointItemCount");
        }

        void Update ()
        {
            // Fractional coins are floored for display, so 12.7 shows as 12.
            _pointItemText.text = Mathf.FloorToInt (_pointItem).ToString ();
        }

        //最後に保存して終了
        public void SavePointItem ()
        {
            // TrainingButton calls this after each frame of spending. Changes to PointItemCount
            // are not stored until then.
            PlayerPrefs.SetFloat ("PointItemCount", _pointItem);
        }
    }
}
