/*
 * Adds score for the stage saved as "SelectStage". On Start it adds 400 × 1.15^stage once. It then
 * checks every frame and, the first time GameOver reports a clear, adds 500 × 1.33^stage. Stage 0
 * or below uses the bases of 400 and 500.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using STGandDragons.Script.MainGame.UI;


namespace STGandDragons.Script.MainGame.EnemysSprite
{
    public class Debag_GibScore : MonoBehaviour
    {
        private Score _score;

        private GameOver _gameOver;

        private int _playingStage;

        void Start()
        {
            float _scoreNum;

            _score = Score.getInstance();
            _gameOver = GameOver.getInstance();
            _playingStage = PlayerPrefs.GetInt("SelectStage");
            //ステージに応じて出すスコアを定める
            if (_playingStage > 0) { _scoreNum = 400f * Mathf.Pow(1.15f, _playingStage); }
            else { _scoreNum = 400f; }
            // The cast to int drops the fractional part of the scaled score.
            _score.AddScore((int)_scoreNum);

            this.UpdateAsObservable()
                .Where(_ => _gameOver.Clear == true)
                .Take(1)
                .Subscribe(_ =>
                {
                    if (_playingStage > 0) { _scoreNum = 500f * Mathf.Pow(1.33f, _playingStage); }
                    else { _scoreNum = 500f; }
                    // Take(1) pays the clear bonus only once, and AddTo ends the frame check when
                    // this object is destroyed.
                    _score.AddScore((int)_scoreNum);
                })
                .AddTo(this);
        }
    }
}
