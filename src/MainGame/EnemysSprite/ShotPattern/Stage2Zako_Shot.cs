/*
 * Every two seconds, starting two seconds after Start, fires an 11-bullet ring (2π/11 ≈ 32.7°
 * spacing, one bullet aimed at the player) while the enemy is flagged alive. AddTo ends the
 * interval when the object is destroyed.
 */
using UnityEngine;
using UniRx;
using System;
using STGandDragons.Script.MainGame.EnemysSprite;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage2Zako_Shot : MonoBehaviour
    {
        private Enemy enemy;
        private EnemyBulletFactory enemyBulletFactory;

        void Start()
        {
            enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();
            TimeSpan duration = TimeSpan.FromSeconds(2);
            Observable.Interval(duration)
                .Where(_ => enemy.Alive == true)
                .Subscribe(_ =>
                {
                    enemyBulletFactory.N_Way(11, 50, 2 * Mathf.PI / 11, 6, transform.position);
                })
                .AddTo(this);
        }
    }
}
