/*
 * Tracks the player's hit points, taking a hit from enemy bullets and collecting point items on
 * trigger contact. A bullet hit spawns a particle effect, costs one hit point, plays a hurt or
 * destroyed sound, and starts a one-second blinking invincibility coroutine. While the
 * invincibility flag is set, further bullet hits are ignored. The maximum hit points are captured
 * from the inspector value at Start, and the public HitPoint setter is used to refill the player
 * on continue.
 */
using System.Collections;
using System.Collections.Generic;
using STGandDragons.Script.Common.CommonSEController;
using STGandDragons.Script.MainGame.EnemysSprite;
using STGandDragons.Script.MainGame.UI;
using UnityEngine;

namespace STGandDragons.Script.MainGame.PlayerScript
{
    public class Player : SingletonMonoBehaviour<Player>
    {
        [SerializeField] private GameObject _effectPrefab;

        //プレイヤーのヒットpoint
        [SerializeField]
        private int _hitPoint;
        //ゲーム中に使用可能なHitPoint上限値
        private int _maxHitPoint;

        //スコア
        private Score _score;
        //無敵時間か
        private bool _invincibleTime;
        //AudioSource
        private AudioSource _audioSource;
        //子オブジェクトのSpriteRendererを取ってくる
        private SpriteRenderer[] _spriteRenderers;

        public static Player _player;

        // Use this for initialization
        void Start()
        {
            _score = Score.getInstance();
            _invincibleTime = false;
            // Copies the inspector's starting hit points as the refill value, so it must run
            // before any change to _hitPoint.
            _maxHitPoint = _hitPoint;
            _audioSource = GetComponent<AudioSource>();
            _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            //衝突した敵のTrigger内容を取ってくる
            //敵の弾と衝突したらHitPoint減少
            if (other.GetComponent<EnemyBullet>() && _invincibleTime == false)
            {
                //エフェクト発生処理
                var effectParticle = Instantiate(_effectPrefab).GetComponent<ParticleSystem>();
                effectParticle.transform.position = this.transform.position;
                _hitPoint--;
                // Plays the normal hurt sound while hit points remain. The hit that brings them to
                // zero plays the destroyed sound instead.
                if (_hitPoint > 0)
                {
                    _audioSource.Play();
                }
                else
                {
                    SEController.Instance.playerDestroyed.Play();
                }
                //無敵時間発生メソッドを呼ぶ
                _invincibleTime = true;
                StartCoroutine(InvincibleTime());
            }
            //通常アイテムパワーアップ
            if (!other.GetComponent<BossPointItem>() && other.GetComponent<PointItem>())
            {
                _score.AddScore(1f);
                SEController.Instance.coin.Play();
            }
            //ボス点アイテムパワーアップ
            if (other.GetComponent<BossPointItem>())
            {
                _score.AddBossScore(1f);
                SEController.Instance.coin.Play();
            }
        }

        /// <summary>
        /// 被弾時の無敵時間処理
        /// </summary>
        IEnumerator<YieldInstruction> InvincibleTime()
        {
            // Ten steps of 0.1 s give one second of invincibility. Alpha follows i % 2, so 0, 1,
            // 0, … ends at 1 on i = 9 and leaves the sprites visible.
            for (int i = 0; i < 10; i++)
            {
                // Reads the colour of the first child renderer, which requires at least one
                // SpriteRenderer under the player. That tint is then applied to all renderers.
                Color col = _spriteRenderers[0].color;
                col.a = i % 2;
                foreach (SpriteRenderer spr in _spriteRenderers)
                {
                    spr.color = col;
                }

                yield return new WaitForSeconds(0.1f);
            }

            _invincibleTime = false;
        }

        public int HitPoint
        {
            get => _hitPoint;
            set => _hitPoint = value;
        }
        public int MaxHitPoint
        {
            get => _maxHitPoint;
        }
    }
}
