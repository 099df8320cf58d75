/*
 * Rewrites the continue button label every frame with the remaining continues, six minus
 * GameOverCount. After two game overs it shows 4.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.MainGame.UI
{
    public class ContinueCount : MonoBehaviour
    {
        [SerializeField]
        private Text _continueButtonText;  

        private GameOver _gameOver;

        void Start()
        {
            _gameOver = GameOver.getInstance();
        }

        void Update()
        {
            _continueButtonText.text = "この場で復活(あと" + (6 - _gameOver.GameOverCount) + "回)";
        }

    }
}
