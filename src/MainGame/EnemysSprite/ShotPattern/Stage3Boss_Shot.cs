/*
 * Fires the stage 3 boss's bullets in five HP bands split at 300, 200, 100 and 80, through the
 * shared EnemyBulletFactory. BossShotPattern waits one second and checks the bands in order. Each
 * wave loops until HP reaches its band's lower bound at the end of a cycle. The waves alternate
 * aimed fans, full rings of curving Close bullets in prefab types 4 and 5, and bursts of single
 * aimed shots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage3Boss_Shot : MonoBehaviour
    {
        private Enemy enemy;
        private EnemyBulletFactory _enemyBulletFactory;
        // Start is called before the first frame update
        void Start()
        {
            _enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();
            StartCoroutine(BossShotPattern());
        }

        IEnumerator<YieldInstruction> BossShotPattern()
        {
            yield return new WaitForSeconds(1f);

            //HPゲージによって現在の弾発射パターン処理を呼ぶ
            if (enemy.HitPoint > 300)
            {
                yield return StartCoroutine(wave1());    
            }
            // As with the other bosses, the checks are sequential. HP falling from 310 to 190
            // during one wave1 cycle skips wave2 and starts wave3.
            if (enemy.HitPoint <= 300 && enemy.HitPoint > 200)
            {
                yield return StartCoroutine(wave2());
            }
            if (enemy.HitPoint <= 200 && enemy.HitPoint > 100)
            {
                yield return StartCoroutine(wave3());
            }
            if (enemy.HitPoint <= 100 && enemy.HitPoint > 80)
            {
                yield return StartCoroutine(wave4());
            }
            if (enemy.HitPoint <= 80)
            {
                yield return StartCoroutine(wave5());
            }

        }

        IEnumerator<YieldInstruction> wave1()
        {
            //敵の体力を見て現在HPの場合発動させる
            while (true)
            {
                int i;
                // 1
                for (i = 0; i < 5; i++)
                {
                    // Fires 15 bullets 2π/25 = 14.4° apart with offsets of -7 to +7 steps, so the
                    // fan spans about ±100.8° with the centre bullet aimed.
                    _enemyBulletFactory.N_Way(15, 50, 2 * Mathf.PI / 25f, 8, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }
                // 2
                for (i = 0; i < 3; i++)
                {
                    // A ten-way fan in 36° steps covers ±18° to ±162°, so no bullet is aimed
                    // directly at the player.
                    _enemyBulletFactory.N_Way(10, 50, Mathf.PI / 5f, 9, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }
                yield return new WaitForSeconds(1.5f);
                // 3
                for (i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 4, transform.position); //水玉は小さい大きさの演出と直進曲線させることで枠組み演出ができます
                    yield return new WaitForSeconds(0.3f);
                } // 4
                for (i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 5, transform.position); //間に弾を入れるのでループ回数増やす
                    yield return new WaitForSeconds(0.3f);
                }
                // With a Close speed of 50, each ring's distance grows at 1.0 per second from
                // rangeVelocity. One wave1 cycle is 1.5 + 0.9 + 1.5 + 3 + 3 + 0.5 = 10.4 s.
                yield return new WaitForSeconds(0.5f);
                if (enemy.HitPoint <= 300)
                {
                    yield break;
                }
            }
        }
        IEnumerator<YieldInstruction> wave2()
        {
            while (true)
            {
                int i;
                // 1
                for (i = 0; i < 3; i++)
                {
                    // A count of 1 makes the 2π/6 spread irrelevant, so each type-2 shot at speed
                    // 80 is aimed at the player.
                    _enemyBulletFactory.N_Way(1, 80, 2 * Mathf.PI / 6, 2, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                yield return new WaitForSeconds(3f);
                // 2
                for (i = 0; i < 3; i++)
                {
                    // Twelve-bullet rings at 30° spacing, with offsets of ±15° to ±165° around +x,
                    // fired in types 4 and 5 at each step.
                    _enemyBulletFactory.Close(12, 50, Mathf.PI / 6f, 4, transform.position);
                    _enemyBulletFactory.Close(12, 50, Mathf.PI / 6f, 5, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                // No pause follows the rings, so a cycle is 0.6 + 3 + 0.3 = 3.9 s, and the next
                // aimed burst starts right after a failed check.
                if (enemy.HitPoint <= 200)
                {
                    yield break;
                }
            }
        }
        IEnumerator<YieldInstruction> wave3()
        {
            while (true)
            {
                int i;
                // 1
                for (i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 4, transform.position); //水玉は小さい大きさの演出と直進曲線させることで枠組み演出ができます
                    yield return new WaitForSeconds(0.3f);
                } // 2
                for (i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 5, transform.position); //間に弾を入れるのでループ回数増やす
                    yield return new WaitForSeconds(0.3f);
                }
                yield return new WaitForSeconds(1f);
                // 3
                for (i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80, 2 * Mathf.PI / 6, 2, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                // One wave3 cycle runs 3 + 3 + 1 + 0.6 = 7.6 s: two ring streams, a pause and
                // three aimed shots.
                if (enemy.HitPoint <= 100)
                {
                    yield break;
                }
            }
        }
        IEnumerator<YieldInstruction> wave4()
        {
            while (true)
            {
                int i;
                // 1
                for (i = 0; i < 8; i++)
                {
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 4, transform.position); //水玉は小さい大きさの演出と直進曲線させることで枠組み演出ができます
                    _enemyBulletFactory.Close(10, 50, Mathf.PI / 5f, 5, transform.position); //間に弾を入れるのでループ回数増やす
                    yield return new WaitForSeconds(0.3f);
                } 
                // 2
                for (i = 0; i < 10; i++)
                {
                    // Ten fans at speed 100 every 0.1 s, the fastest N_Way speed in this file,
                    // giving a body speed of about 1.67.
                    _enemyBulletFactory.N_Way(10, 100, Mathf.PI / 5f, 9, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                // 3
                for (i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80, 2 * Mathf.PI / 6, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(1f);
                // A wave4 cycle is 2.4 + 1 + 0.3 + 1 = 4.7 s.
                if (enemy.HitPoint <= 80)
                {
                    yield break;
                }
            }
        }
        IEnumerator<YieldInstruction> wave5()
        {
            while (true)
            {
                int i;
                // 1
                for (i = 0; i < 8; i++)
                {
                    // The final band repeats until HP is 0 or less. Each cycle is 2.4 + 1 + 0.3 =
                    // 3.7 s.
                    _enemyBulletFactory.Close(12, 50, Mathf.PI / 6f, 4, transform.position); //水玉は小さい大きさの演出と直進曲線させることで枠組み演出ができます
                    _enemyBulletFactory.Close(12, 50, Mathf.PI / 6f, 5, transform.position); //間に弾を入れるのでループ回数増やす
                    yield return new WaitForSeconds(0.3f);
                }

                yield return new WaitForSeconds(1f);
                // 2
                for (i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80, 2 * Mathf.PI / 6, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                if (enemy.HitPoint <= 0)
                {
                    yield break;
                }
            }
        }
    }
}
