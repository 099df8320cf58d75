/*
 * Converts coins into experience while the button is held. Each frame it adds a step to the slider
 * that ExpBer watches, subtracts the same amount from PointItem, and saves both. The charge sound
 * starts on press and is stopped in any frame where charging does not happen.
 */
using UnityEngine;
using UnityEngine.UI;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.Home
{
    public class TrainingButton : MonoBehaviour
    {
        private bool _push;

        [SerializeField]
        private Slider _slider;

        [SerializeField]
        private ExpBer _expBer;

        [SerializeField]
        private PointItem _pointItem;

        private Button _trainingButton;

        private float[] _saveDataEXP;

        private int _saveDataType;

        void Start ()
        {
            _trainingButton = GetComponent<Button> ();
            _saveDataType = PlayerPrefs.GetInt ("CharacterType", 0);
            _saveDataEXP = PlayerPrefsX.GetFloatArray ("CharacterEXP");
            // ExpBer also sets this same slider from the saved experience.
            _slider.value = _saveDataEXP[_saveDataType];
            _push = false;
        }

        void Update ()
        {
            if(_push == true && _pointItem.PointItemCount > 0 && _expBer.LevelMax == false)
            {
                // The requirement comes from the saved level, which ExpBer updates on level-up, so
                // the step size follows the current level.
                int required = CharactersData.GetRequiredExpToNextLevel
                ( ( (CharactersData.CharacterId)_saveDataType).ToString ()
                ,PlayerPrefsX.GetIntArray ("CharacterLevel")[_saveDataType]);

                // required / 300 is integer division. The step is at least 10 and never more than
                // the remaining coins. For example, 6000 gives 20, 900 gives max(10, 3) = 10, and
                // with 4 coins left the step is 4.
                float calc = Mathf.Min (Mathf.Max (10, required / 300), _pointItem.PointItemCount);
                _slider.value += calc;
                _pointItem.PointItemCount -= calc;

                //経験値をセーブ
                _saveDataEXP[_saveDataType] = _slider.value;
                PlayerPrefsX.SetFloatArray ("CharacterEXP", _saveDataEXP);
                _pointItem.SavePointItem ();
            }
            else if(CommonSEController.Instance.expUp.isPlaying)
            {
                CommonSEController.Instance.expUp.Stop ();
            }
        }

        public void ButtonDown ()
        {
            // Presses on a non-interactable button are ignored. ButtonUp always clears the flag.
            if(_trainingButton.interactable)
            {
                _push = true;
                CommonSEController.Instance.expUp.Play ();
            }
        }

        public void ButtonUp ()
        {
            _push = false;
        }
    }
}
