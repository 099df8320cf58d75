/*
 * Sends one custom analytics event with the run's clear flag, score, stage, character, character
 * level and game-over count. Start caches the sibling GameOver, the Score singleton and the saved
 * prefs, so GameOverAnalytics must be called after Start.
 */
using UnityEngine.Analytics;
using UnityEngine;
using System.Collections.Generic;
using STGandDragons.Script.MainGame.UI;
using UniRx;

namespace STGandDragons.Script.MainGame
{
    public class STGAnalytics : MonoBehaviour
    {
        /// <summary>
        /// Declaration order must match the saved CharacterType integers, because Start casts the
        /// int straight to this enum.
        /// </summary>
        private enum CharaType
        {
            グリーンドラゴン,
            ブルードラゴン,
            モフモフデビル,
            レッドドラゴン,
        }

        private GameOver _gameOver;
        private Score _score;
        private int[] _charaLevel;
        private int _playStage;
        private CharaType _charaType;


        /// <summary>
        /// The dictionary is reused across calls, and each report overwrites the same six keys.
        /// </summary>
        Dictionary<string, object> dict = new Dictionary<string, object>();

        // Use this for initialization
        void Start()
        {
            _gameOver = GetComponent<GameOver>();
            _score = Score.getInstance();
            _charaType = (CharaType)PlayerPrefs.GetInt("CharacterType");
            _charaLevel = PlayerPrefsX.GetIntArray("CharacterLevel");
            _playStage = PlayerPrefs.GetInt("SelectStage");
        }

        public void GameOverAnalytics()
        {

            dict["Clear"] = _gameOver.Clear;
            dict["Score"] = _score.CurrentScore;
            dict["遊んだステージ"] = _playStage;
            dict["選択キャラ"] = _charaType;
            // The level array is indexed by the character's enum value, the same index
            // PlayerSpawner reads.
            dict["レベル"] = _charaLevel[(int)_charaType];
            dict["ゲームオーバーした回数"] = _gameOver.GameOverCount;

            Analytics.CustomEvent("GameClear", dict);

            Debug.Log("GameOver (*'-')> AnalyticsOK\n data : " + dict);
        }
    }
}
