/*
 * One stage-select button. StageSelectList sets StageNum and Unlock right after instantiating it.
 * A locked button keeps the prefab's default sprite and text. OnButton records the chosen stage,
 * then either loads that stage's scene or plays the cancel sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using STGandDragons.Script.Common.CommonSEController;

namespace STGandDragons.Script.Training.StageSelect
{
    public class StageSelectButton : MonoBehaviour
    {
        public bool Unlock
        {
            get
            { 
                return _unlock;
            }
            set
            {
                _unlock = value;
            }
        }

        public int StageNum
        {
            set
            {
                _stageNum = value;
            }
        }

        private bool _unlock;

        private int _stageNum;

        private Image _image;

        [SerializeField]
        private TextMeshProUGUI _text;

        [SerializeField]
        private Sprite _unlockImag;

        // Start is called before the first frame update
        private void Start ()
        {
            _image = GetComponent<Image> ();
            // Start runs after StageSelectList has set _unlock and _stageNum, so the values are
            // already in place here.
            if(_unlock)
            {
                _image.sprite = _unlockImag;
                // Stage indexes are zero-based, but labels and scene names add 1: index 0 shows
                // ステージ1 and loads Stage1Scene.
                _text.text = "ステージ" + (_stageNum + 1).ToString ();
            }
        }

        public void OnButton ()
        {
            // The selection is saved even when the stage is locked.
            PlayerPrefs.SetInt ("SelectStage", _stageNum);
            if (_unlock)
            {
                SceneManager.LoadScene ("Stage" + (_stageNum + 1).ToString () + "Scene");
                CommonSEController.Instance.ok.Play ();
            }
            else
            {
                CommonSEController.Instance.cancel.Play ();
            }
        }
    }
}
