/*
 * Fires one bullet aimed at the player every two seconds, the first one two seconds after Start.
 * Ticks are skipped once the enemy is flagged not alive, and AddTo stops the interval when the
 * object is destroyed.
 */
using UnityEngine;
using UniRx;
using System;
using STGandDragons.Script.MainGame.EnemysSprite;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage1Zako_Shot : MonoBehaviour
    {
        private Enemy enemy;
        private EnemyBulletFactory enemyBulletFactory;

        void Start()
        {
            enemy = GetComponent < Enemy >();
            enemyBulletFactory = EnemyBulletFactory.getInstance();
            TimeSpan duration = TimeSpan.FromSeconds(2);
            Observable.Interval(duration)
                .Where(_ => enemy.Alive == true)
                .Subscribe(_ =>
                {
                    enemyBulletFactory.N_Way(1, 80, 0, 0, transform.position);
                })
                .AddTo(this);
        }
    }
}
