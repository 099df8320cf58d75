/*
 * Runs a boss's firing as five phases keyed to HitPoint: above 500, 401–500, 301–400, 201–300, and
 * 200 or less. Start caches the bullet factory and the Enemy on this GameObject, then starts
 * BossShotPattern. After a three-second delay, BossShotPattern runs each wave coroutine while
 * HitPoint lies in its band. Each wave repeats its volley cycle and checks HitPoint only after a
 * full cycle. Side points 0.3 left and right and 0.2 below the boss are rebuilt from
 * transform.position on every call, so they track the boss as it moves.
 */
using STGandDragons.Script.MainGame.EnemysSprite;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage5Boss_Shot : MonoBehaviour
    {
        /// <summary>
        /// Only HitPoint is read, so the Enemy must be on the same GameObject as this component.
        /// </summary>
        private Enemy enemy;
        private EnemyBulletFactory _enemyBulletFactory;

        void Start()
        {

            _enemyBulletFactory = EnemyBulletFactory.getInstance();
            enemy = GetComponent<Enemy>();

            StartCoroutine(BossShotPattern());
        }


        IEnumerator<YieldInstruction> BossShotPattern()
        {
            yield return new WaitForSeconds(3.0f);

            // Separate ifs run top to bottom, so a returning wave hands over to whichever later
            // band holds the HP at that moment. For example, HP falling from 510 to 350 within one
            // wave1 cycle skips wave2 and goes straight to wave3, and no band is entered twice.
            if (enemy.HitPoint > 500)
            {
                yield return StartCoroutine(wave1());
            }

            if (enemy.HitPoint <= 500 && enemy.HitPoint > 400)
            {
                yield return StartCoroutine(wave2());
            }

            if (enemy.HitPoint <= 400 && enemy.HitPoint > 300)
            {
                yield return StartCoroutine(wave3());
            }

            if (enemy.HitPoint <= 300 && enemy.HitPoint > 200)
            {
                yield return StartCoroutine(wave4());
            }

            if (enemy.HitPoint <= 200)
            {
                yield return StartCoroutine(wave5());
            }

        }

        private IEnumerator<YieldInstruction> wave1()
        {
            while (true)
            {
                // A wave1 cycle takes 3.7 s (5×0.3 + 10×0.1 + 3×0.1 + 3×0.3) before the HP check.
                // Both Close calls fire in the same frame from the boss's current position.
                for (int j = 0; j < 5; j++)
                {
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 10, transform.position);
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 11, transform.position);

                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(14, 100f, 0.44879895f, 1, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80f, 1.0471976f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(11, 30f, 0.5711987f, 6, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                

                if (enemy.HitPoint <= 500)
                {
                    break;
                }

            }

        }

        private IEnumerator<YieldInstruction> wave2()
        {
            while (true)
            {
                // Timings match wave1 at 3.7 s per cycle. Each Close step adds an N_Way call, and
                // the three-step burst is split between the left and right side points.
                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 10, transform.position);
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 11, transform.position);
                    _enemyBulletFactory.N_Way(10, 70f, 0.31415927f, 9, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(14, 100f, 0.44879895f, 1, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }


                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80f, 1.0471976f, 2, new Vector3(transform.position.x - 0.3f, transform.position.y -0.2f, transform.position.z));
                    _enemyBulletFactory.N_Way(1, 80f, 1.0471976f, 2, new Vector3(transform.position.x + 0.3f, transform.position.y -0.2f, transform.position.z));
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(11, 30f, 0.5711987f, 6, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                if (enemy.HitPoint <= 400)
                {
                    break;
                }

            }

        }

        private IEnumerator<YieldInstruction> wave3()
        {
            while (true)
            {
                // Fires from the left point for 1 s and then from the right point for 1 s, rather
                // than both together; the whole cycle takes 3.8 s (1 + 1 + 0.3 + 1.5).
                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, new Vector3(transform.position.x - 0.3f, transform.position.y - 0.2f, transform.position.z));
                    yield return new WaitForSeconds(0.1f);
                }
                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, new Vector3(transform.position.x + 0.3f, transform.position.y - 0.2f, transform.position.z));
                    yield return new WaitForSeconds(0.1f);
                }


                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(1, 80f, 1.0471976f, 2, new Vector3(transform.position.x - 0.3f, transform.position.y - 0.2f, transform.position.z));
                    _enemyBulletFactory.N_Way(1, 80f, 1.0471976f, 2, new Vector3(transform.position.x + 0.3f, transform.position.y - 0.2f, transform.position.z));
                    yield return new WaitForSeconds(0.1f);
                }

                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 10, transform.position);
                    _enemyBulletFactory.Close(15, 70f, 0.41887903f, 11, transform.position);
                    _enemyBulletFactory.N_Way(10, 40f, 0.31415927f, 7, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                if (enemy.HitPoint <= 300)
                {
                    break;
                }

            }

        }

        private IEnumerator<YieldInstruction> wave4()
        {
            while (true)
            {

                // The cycle runs 5.3 s: 3.0 s of Close pairs, then 0.3 s and 1.0 s of N_Way
                // bursts, then a 1.0 s pause before the HP check.
                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 10, transform.position);
                    _enemyBulletFactory.Close(10, 70f, 0.62831855f, 11, transform.position);
                    yield return new WaitForSeconds(0.3f);
                }

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, transform.position);
                    _enemyBulletFactory.N_Way(3, 60f, 0.62831855f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }
                for (int i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, transform.position);
                    _enemyBulletFactory.N_Way(4, 100f, 0.31415927f, 1, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                yield return new WaitForSeconds(1.0f);

                if (enemy.HitPoint <= 200)
                {
                    break;
                }
            }

        }

        private IEnumerator<YieldInstruction> wave5()
        {
            while (true)
            {
                // The half-second wait opens each cycle rather than closing it, so entering this
                // phase starts with a pause. A cycle lasts 2.1 s (0.5 + 0.5 + 0.5 + 0.3 + 0.3).
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.N_Way(25, 40f, 0.25132743f, 6, transform.position);
                    _enemyBulletFactory.N_Way(24, 60f, 0.2617994f, 7, transform.position);
                    yield return new WaitForSeconds(0.1f);

                }

                for (int i = 0; i < 5; i++)
                {
                    _enemyBulletFactory.N_Way(31, 60f, 0.2026834f, 8, transform.position);
                    _enemyBulletFactory.N_Way(30, 80f, 0.20943952f, 9, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                yield return new WaitForSeconds(0.3f);

                for (int i = 0; i < 3; i++)
                {
                    _enemyBulletFactory.N_Way(3, 80f, 0.62831855f, 2, transform.position);
                    _enemyBulletFactory.N_Way(3, 80f, 0.62831855f, 2, transform.position);
                    yield return new WaitForSeconds(0.1f);
                }

                // Only zero or less ends this loop, and with it BossShotPattern.
                if (enemy.HitPoint <= 0)
                {
                    break;
                }

            }

        }
    }
}
