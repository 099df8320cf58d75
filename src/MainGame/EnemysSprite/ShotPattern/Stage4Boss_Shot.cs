/*
 * Runs a boss's firing as a series of phases chosen by its HitPoint. Start caches the bullet
 * factory and the Enemy on this GameObject, fixes two side firing points, and starts
 * BossShotPattern. After a one-second delay, BossShotPattern runs each wave coroutine in turn
 * while HitPoint lies in that wave's band: above 400, 301–400, 201–300, 81–200, and 80 or less.
 * Each wave repeats a fixed volley cycle and rereads HitPoint only at the end of a cycle. When HP
 * has fallen to the wave's lower bound it returns, and the next band checks carry on from the
 * current HP.
 */
using STGandDragons.Script.MainGame.EnemysSprite;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage4Boss_Shot : MonoBehaviour
    {
        /// <summary>
        /// Only HitPoint is read from this, so an Enemy must sit on the same GameObject as this
        /// component.
        /// </summary>
        private Enemy enemy;
        private EnemyBulletFactory _enemyBulletFactory;

        /// <summary>
        /// Vector3 is a struct, so these two points are fixed copies taken in Start: 0.3 to either
        /// side of the boss's position at that moment and 0.2 below it. Volleys fired from them do
        /// not follow the boss if it moves, unlike volleys fired from transform.position.
        /// </summary>
        private Vector3 posRight;
        private Vector3 posLeft;

        void Start()
        {
            _enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();

            posRight = new Vector3(transform.position.x + 0.3f, transform.position.y - 0.2f, transform.position.z);
            posLeft = new Vector3(transform.position.x - 0.3f, transform.position.y - 0.2f, transform.position.z);

            StartCoroutine(BossShotPattern());
        }

        IEnumerator<YieldInstruction> BossShotPattern()
        {
            yield return new WaitForSeconds(1.0f);

            // The checks are separate ifs rather than an else-if chain, so when one wave returns,
            // the checks below it still run against the updated HP. If HP drops past several bands
            // in one cycle, say from 410 to 250 during wave1, the wave2 check fails and wave3 runs
            // next. Bands are only tested downward, so no phase is re-entered, and this coroutine
            // ends when wave5 returns.
            if (enemy.HitPoint > 400)
            {
                yield return StartCoroutine(wave1());

            }

            if (enemy.HitPoint <= 400 && enemy.HitPoint > 300)
            {
                yield return StartCoroutine(wave2());
            }

            if (enemy.HitPoint <= 300 && enemy.HitPoint > 200)
            {
                yield return StartCoroutine(wave3());
            }

            if (enemy.HitPoint <= 200 && enemy.HitPoint > 80)
            {
                yield return StartCoroutine(wave4());
            }

            if (enemy.HitPoint <= 80)
            {
                yield return StartCoroutine(wave5());
            }

        }

        private IEnumerator<YieldInstruction> wave1()
        {
            // One cycle lasts 4.3 s (5×0.3 + 5×0.3 + 10×0.1 + 3×0.1). If HP drops below 401 early
            // in a cycle, the rest of the cycle still fires before the check at its end notices.
            while (true)
            {
                for (int j = 0; j < 5; j++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 4, posRight);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int j = 0; j < 5; j++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 5, posLeft);
                    yield return new WaitForSeconds(0.3f); 
                }

                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(14, 100f, 0.44879895f, 1, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 70f, 1.0471976f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                if (enemy.HitPoint <= 400)
                {
                    break;
                }

            }

        }

        private IEnumerator<YieldInstruction> wave2()
        {
            while (true)
            {
                // Unlike wave1, each step fires from both side points at once, so the cycle
                // shrinks to 3.3 s (1.5 + 1.5 + 0.3).
                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 4, posRight);
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 5, posLeft);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(25, 50f, 0.25132743f, 6, transform.position);
                    yield return new WaitForSeconds(0.5f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(3, 70f, 0.5235988f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                if (enemy.HitPoint <= 300)
                {
                    break;
                }

            }

        }

        private IEnumerator<YieldInstruction> wave3()
        {
            // At 1.8 s (1.5 + 0.3), this is the shortest cycle of the five waves, so the boss
            // leaves this phase soon after HP reaches 200.
            while (true)
            {
                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 4, posRight);
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 5, posLeft);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 50f, 0.5235988f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                
                // A boss at exactly 200 leaves this wave, as the band checks put 200 in wave4.
                if (enemy.HitPoint <= 200)
                {
                    break;
                }
                
            }

        }

        private IEnumerator<YieldInstruction> wave4()
        {
            while (true)
            {

                // Here the paired Close volleys come from the boss's current position, and the
                // fixed side points are used only for the N_Way bursts.
                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 4, transform.position);
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 5, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, posRight);
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, posLeft);
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, posRight);
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, posLeft);
                    yield return new WaitForSeconds(0.1f);
                }

                // This one-second pause before the HP check is the only idle gap in any wave here,
                // and it brings the cycle to 5.3 s.
                yield return new WaitForSeconds(1.0f);

                if (enemy.HitPoint <= 80)
                {
                    break;
                }           

            }

        }

        private IEnumerator<YieldInstruction> wave5()
        {
            while (true)
            {

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, posRight);
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, posLeft);
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, posRight);
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, posLeft);
                    yield return new WaitForSeconds(0.1f);
                }


                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(15, 60f, 0.41887903f, 8, posRight);
                    _enemyBulletFactory.N_Way(14, 60f, 0.44879895f, 9, posLeft);
                    yield return new WaitForSeconds(0.5f);
                }
                
                // Only zero or less ends this loop, checked after each 6.3 s cycle (0.3 + 1.0 +
                // 5.0). Returning here also finishes BossShotPattern.
                if (enemy.HitPoint <= 0)
                {
                    break;
                }
                

            }

        }
    }
}
