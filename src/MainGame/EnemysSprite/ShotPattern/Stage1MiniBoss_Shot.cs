/*
 * Fires a single five-way ring from the mini-boss two seconds after Start, provided the enemy is
 * still flagged alive at that moment.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage1MiniBoss_Shot : MonoBehaviour
    {
        private Enemy enemy;
        private EnemyBulletFactory enemyBulletFactory;

        // Start is called before the first frame update
        void Start()
        {
            enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();
            TimeSpan duration = TimeSpan.FromSeconds(2);
            Observable.Timer(duration)
                .Where(_ => enemy.Alive == true)
                .Subscribe(_ =>
                {
                    // A spacing of 2π/5 = 72° gives five evenly spread directions, one of them
                    // aimed at the player.
                    enemyBulletFactory.N_Way(5, 50, 2 * Mathf.PI / 5, 0, transform.position);
                })
                .AddTo(this);
        }
    }
}
