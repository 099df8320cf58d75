/*
 * Shows the current continue price every frame while GameOverCount is five or less, and a dash
 * after that. This matches the zero remaining continues that ContinueCount shows at six.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.MainGame.UI
{
    public class ContinuePrice : MonoBehaviour
    {
        [SerializeField]
        private Text _continuPriceText;

        private GameOver _gameOver;

        void Start()
        {
            _gameOver = GameOver.getInstance();
        }

        void Update()
        {
            if(_gameOver.GameOverCount <= 5)
            _continuPriceText.text = _gameOver.ContinuePrice+ "枚";
            else
            _continuPriceText.text = "-";
        }
    }
}
