/*
 * Makes a minor enemy fire one N_Way volley from its current position every second, for as long as
 * its Enemy reports Alive.
 */
using STGandDragons.Script.MainGame.EnemysSprite;
using UniRx;
using System;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage4Zako_Shot : MonoBehaviour
    {
        private Enemy enemy;
        private EnemyBulletFactory enemyBulletFactory;

        private void Start()
        {
            enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();

            // The first tick comes one second after Start. Ticks keep arriving while the enemy is
            // not Alive but are filtered out, and AddTo(this) disposes the subscription when this
            // GameObject is destroyed.
            Observable.Interval(TimeSpan.FromSeconds(1))
            .Where(_ => true == enemy.Alive)
            .Subscribe(_ => {
                enemyBulletFactory.N_Way(11, 40f, 0.28559935f, 6, transform.position);
            })
            .AddTo(this);
        }
    }
}
