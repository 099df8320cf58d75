/*
 * Hands out ticket rewards for rewarded video ads from the Maio SDK. Start subscribes to the SDK's
 * finish and fail events, starts the SDK and loads the saved ticket count. OnContinueButton plays
 * an ad when one is ready and otherwise raises an error flag. The ad callback also only sets a
 * flag, and Update turns each flag into a reward. A full view gives five tickets; an error shows
 * the failure window and gives one. PresentTicket stores the new total, turns off the ad-button
 * flag and has the sibling Adbutton restart its cooldown.
 */
using UnityEngine;

namespace STGandDragons.Script
{
    public class AdSense : MonoBehaviour
    {
        public const string MaioMediaId = "YOUR_MAIO_MEDIA_ID";

        private bool _error;
        public bool Error
        {
            get { return _error; }
            set { _error = value; }
        }

        private int _playCount;
        /// <summary>
        /// Counts every press of the ad button, including presses where no ad was available,
        /// because it is raised before the CanShow check.
        /// </summary>
        public int PlayConun
        {
            get { return _playCount; }
        }

        [SerializeField]
        private GameObject _windowPrefab;

        private Adbutton _adbutton;


        /// <summary>
        /// Mirrors the saved "TicketCount" value, which reads as 0 when nothing is saved yet.
        /// </summary>
        private int _ticket;

        public int Ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }

        //広告を最後まで見た時
        private bool _adPlayAll;
        //またはエラーが起きてチケットが配れない時
        private bool _adError;

        // Use this for initialization
        void Start()
        {
            // OnDestroy removes both handlers, so the SDK's events stop reaching this object once
            // it is gone.
            Maio.OnFinishedAd += OnFinishedAd;
            Maio.OnFailed += OnFailed;

            Maio.Start(MaioMediaId);
            _error = false;
            _adPlayAll = false;
            _adError = false;
            //広告視聴回数
            _playCount = 0;


            _ticket = PlayerPrefs.GetInt("TicketCount");

            //引っ付いてるスクリプト
            _adbutton = GetComponent<Adbutton>();

        }

        private void OnDestroy()
        {
            Maio.OnFinishedAd -= OnFinishedAd;
            Maio.OnFailed -= OnFailed;
        }

        private void Update()
        {
            //広告を最後まで見たら
            if (_adPlayAll)
            {
                PresentTicket(5, 600);
                // Clearing the flag right after the reward makes each completed view pay out once.
                _adPlayAll = false;
            }
            //エラーが起きたら
            if (_adError)
            {
                _windowPrefab.SetActive(true);
                //最低限のチケット配布
                PresentTicket(1, 600);
                _adError = false;
            }
        }



        // ビデオの取得に失敗した時のイベント
        public void OnFailed(string zoneId, Maio.FailReason reason)
        {
            Debug.Log("AdSence (*'-')> 動画の取得に失敗しました\nエラーコード: " + reason);
        }

        //リワード広告視聴ボタン
        public void OnContinueButton()
        {
            // 再生回数を増やす
            _playCount++;
            // When no ad is ready, nothing is shown and the error path grants the minimum reward
            // on the next Update.
            if (Maio.CanShow())
            {
                // 準備が出来てるのでビデオの再生を開始     
                Maio.Show();
            }
            else
            {
                Debug.Log("AdSence (*'-')> 再生できる広告がありませんでした");
                AdError();
            }
        }

        //広告視聴完了時
        public void OnFinishedAd(string zoneId, int playtime, bool skipped, string rewardParam)
        {
           
                // A skipped ad sets no flag, so it earns nothing.
                if (skipped)
                {
                    // スキップした場合
                    Debug.Log("スキップ");
                }
                else
                {
                    _adPlayAll = true;
                }
           

        }

        //広告再生中にエラーが出たら（もしもの時の為）
        private void AdError()
        {
            _adError = true;
        }


        //失敗時のウィンドウを非表示に
        public void OnOKButton()
        {
            _windowPrefab.SetActive(false);
        }

        //報酬配布メゾット
        private void PresentTicket(int _addTicket,int _coolTime)
        {
            // The count is read again from storage before adding, so a total saved elsewhere since
            // Start is not overwritten.
            _ticket = PlayerPrefs.GetInt("TicketCount");
            _ticket += _addTicket;
            PlayerPrefs.SetInt("TicketCount", _ticket);

            Debug.Log("AdSence (*'-')> 広告視聴の報酬を配布しました");

            //広告シーンへのボタン非活性化
            PlayerPrefsX.SetBool("AdSenceButton", false);

            // Restarts the ten-minute wait shown on the ad button.
            _adbutton.SetAdShowTime();
        }

    }


}
