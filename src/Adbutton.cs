/*
 * Shows a cooldown on a UI Button and enables it again ten minutes after the last ad reward. Awake
 * loads the saved reward time and works out the time left. While that time is not negative, Update
 * recomputes it each frame, keeps the button disabled and writes it as mm:ss. SetAdShowTime saves
 * the current time and restarts the full wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace STGandDragons.Script
{
    public class Adbutton : MonoBehaviour
    {
        [SerializeField]
        private Text _countDownText;

        //広告を見た最後に見た時の時間を取得
        private DateTime _adShowTimeData;

        //クールタイム
        private TimeSpan _coolTime;

        //計測する時間
        private TimeSpan _time;

        private string _loadtime;

        private Button _button;

        private void Awake()
        {
            // With no saved time, the default lies well in the past, so a first run starts with no
            // wait. It is written ISO-style, which DateTime.Parse reads the same in every culture.
            _loadtime = PlayerPrefs.GetString("AdShowTimeData", "2017-10-20T00:00:00");
            _adShowTimeData = DateTime.Parse(_loadtime);

            //10分間クールタイム
            _coolTime = new TimeSpan(0, 10, 0);

            //DateTime.Now = 今
            //差を求める
            _time = DateTime.Now - _adShowTimeData;
            //クールタイムから求めた時間を引く
            _time = _coolTime - _time;

            // When the wait is already over, a positive placeholder keeps the button disabled for
            // the first Update. That Update then computes the real, negative remainder, so the
            // button is enabled one frame later.
            if(_time.TotalSeconds < 0)
            {
                _time = new TimeSpan(0, 0, 20);
            }
           
        }

        void Start()
        {
            _button = GetComponent<Button>();
            // The button starts disabled and Update decides when to enable it.
            _button.interactable = false;

            Debug.Log("現在: " + DateTime.Now + " 広告見た時間: " + _adShowTimeData + " クールタイム: " + _time.TotalSeconds);
        }

        private void Update()
        {
            //クールタイムが過ぎたらボタン復活
            if (_time.TotalSeconds < 0)
            {
                _button.interactable = true;
                _countDownText.text = string.Empty;
            }
            else
            {
                _button.interactable = false;
                _time = DateTime.Now - _adShowTimeData;
                _time = _coolTime - _time;
                // For example, a reward 3 min 25 s ago leaves 10:00 − 3:25 = 6:35, which shows as
                // "06:35".
                _countDownText.text = _time.Minutes.ToString("D2") + ":" + _time.Seconds.ToString("D2"); 
            }

          
        }

        //日時をセーブデータに書き込み
        public void SetAdShowTime()
        {
            // The time is saved with DateTime.ToString, and Awake later reads it back with
            // DateTime.Parse.
            PlayerPrefs.SetString("AdShowTimeData", DateTime.Now.ToString());
            _adShowTimeData = DateTime.Now;

            _time = DateTime.Now - _adShowTimeData;
            // Now minus now is about zero, so the remaining time resets to the full ten minutes.
            _time = _coolTime - _time;
        }

    }

}
