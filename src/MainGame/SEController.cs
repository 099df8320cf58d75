/*
 * Holds the game's sound effect sources and exposes the last instance to run Awake through a
 * static accessor, so other scripts call Play on its fields directly. Instance is null until Awake
 * has run.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame
{
    public class SEController : MonoBehaviour
    {
        /// <summary>シーン上で動作しているインスタンス</summary>
        private static SEController instance;
        /// <summary>インスタンスを取得する</summary>
        public static SEController Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>コイン獲得音</summary>
        public AudioSource coin;
        /// <summary>プレイヤーの射撃音</summary>
        public AudioSource playerShoot;
        /// <summary>プレイヤーのレーザー射撃音</summary>
        public AudioSource playerLaserShoot;
        /// <summary>プレイヤーのモフモフ射撃音</summary>
        public AudioSource playerMofuShoot;
        /// <summary>プレイヤーのチャージ中の音</summary>
        public AudioSource playerCharging;
        /// <summary>プレイヤーのチャージ射撃音</summary>
        public AudioSource playerChargeShoot;
        /// <summary>プレイヤーがやられたとき</summary>
        public AudioSource playerDestroyed;
        /// <summary>敵がダメージを受けたときの音</summary>
        public AudioSource enemyDamaged;
        /// <summary>敵がやられたときの音</summary>
        public AudioSource enemyDestroyed;
        /// <summary>ボスがやられたときの音</summary>
        public AudioSource bossDestroyed;
        /// <summary>敵の射撃音</summary>
        public AudioSource[] enemyShoots;

        private void Awake()
        {
            // Each Awake replaces the static reference, so if a scene has several instances, the
            // last one to wake wins.
            instance = this;
        }

        public void PlayEnemyShootWithBulletType(int bulletType)
        {
            // Pairs of bullet types share one sound: integer division maps types 4 and 5 to index
            // 2. An index past the end falls back to the first source, so with two sources type 4
            // plays enemyShoots[0].
            var index = bulletType / 2;
            if (enemyShoots.Length <= index) index = 0;
            enemyShoots[index].Play();
        }
    }
}
