/*
 * Keeps the run's score, shows it as a whole number, and plays a GetItem animation on each gain.
 * Awake fills the static instance and reads the multiplier arrays from the JSON asset, plus the
 * saved ItemDropLevel and SelectStage, so other scripts can add score from their own Start onward.
 * AddScore and AddBossScore differ only in which array they use, and both index it by the selected
 * stage.
 */
using UnityEngine;
using TMPro;

namespace STGandDragons.Script.MainGame.UI
{

    public class Score : MonoBehaviour
    {
        private static Score score;

        [System.Serializable]
        public class Magnification
        {
            public float[] stage;
            public float[] boss;
        }

        [SerializeField]
        private TextAsset _scoreMagnificationJson;
        private Magnification _magnification;

        private Animator _anime;

        private TextMeshProUGUI _text;

        private float _score;

        private int _itemDropLevel;

        private string _jsonString; // json

        private int _stage;

        void Awake()
        {
            score = this;

            _magnification = JsonUtility.FromJson<Magnification>(_scoreMagnificationJson.text);

            _text = GetComponent<TextMeshProUGUI>();
            _anime = GetComponent<Animator>();

            _itemDropLevel = PlayerPrefs.GetInt("ItemDropLevel");
            _stage = PlayerPrefs.GetInt("SelectStage");

            _score = 0;
        }

        public void AddScore(float getScore)
        {
            getScore *= _magnification.stage[_stage];
            if (_itemDropLevel > 0)
            {
                // With an item drop level, the gain is boosted by a factor of 1.2 per level and
                // truncated to a whole number. For example, 100 points at a 1.5 multiplier and
                // level 1 become 150 * 1.2 = 180; at level 0 the 150 is added without truncation.
                _score = _score + (int)(getScore * Mathf.Pow(1.2f, _itemDropLevel));
            }
            else
            {
                _score += getScore;
            }
            // The score is floored only for display, so _score itself may keep fractions from the
            // level 0 path.
            _text.text = Mathf.FloorToInt(_score).ToString();
            _anime.SetTrigger("GetItem");
        }

        public void AddBossScore(float getScore)
        {
            getScore *= _magnification.boss[_stage];
            if (_itemDropLevel > 0)
            {
                _score = _score + (int)(getScore * Mathf.Pow(1.2f, _itemDropLevel));
            }
            else
            {
                _score += getScore;
            }
            _text.text = Mathf.FloorToInt(_score).ToString();
            _anime.SetTrigger("GetItem");
        }

        public float CurrentScore
        {
            get { return _score; }
        }

        public static Score getInstance()
        {
            return score;
        }
    }
}
