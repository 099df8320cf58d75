/*
 * Fires the stage 1 boss's bullets in four HP bands through the shared EnemyBulletFactory.
 * BossShotPattern waits one second and then steps through the bands in order. Each wave repeats
 * its cycle until HP falls to the next band's upper bound, checked only at the end of a cycle, and
 * then the next band check runs. Later waves add denser fans and shorter gaps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using STGandDragons.Script.MainGame.EnemysSprite;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage1Boss_Shot : MonoBehaviour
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

        /// <summary>
        /// ボスの弾発射パターン　条件：HPの数値での処理追加
        /// </summary>
        /// <returns></returns>
        IEnumerator<YieldInstruction> BossShotPattern()
        {
            yield return new WaitForSeconds(1f);

            //HPゲージによって現在の弾発射パターン処理を呼ぶ
            if (enemy.HitPoint > 200)
            {
                yield return StartCoroutine(wave1());
            }

            // The checks are sequential, not exclusive. If HP drops from 210 to 90 within one
            // wave1 cycle, this check fails and wave3 runs next, skipping wave2.
            if (enemy.HitPoint <= 200 && enemy.HitPoint > 100)
            {
                yield return StartCoroutine(wave2());
            }

            if (enemy.HitPoint <= 100 && enemy.HitPoint > 80)
            {
                yield return StartCoroutine(wave3());
            }

            if (enemy.HitPoint <= 80)
            {
                yield return StartCoroutine(wave4());
            }
        }

        /// <summary>
        /// Three aimed five-way bursts a second apart, then a 2-second pause. It only leaves once
        /// HP is 200 or less at the end of a cycle.
        /// </summary>
        IEnumerator<YieldInstruction> wave1()
        {
            while (true)
            {
                int i;
                for (i = 0; i < 3; i++)
                {
                    // Fires five type-0 bullets at speed 40, π/3 apart, spanning -120° to +120°
                    // around the player direction. One full cycle takes 5 s.
                    _enemyBulletFactory.N_Way(5, 40, Mathf.PI / 3f, 0, transform.position);
                    yield return new WaitForSeconds(1f);
                }
                yield return new WaitForSeconds(2f);
                // Exact 200 ends wave1, as the outer check above treats 200 as wave2's range.
                if (enemy.HitPoint <= 200)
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
                for (i = 0; i < 6; i++)
                {
                    // One bullet per call, so the π/3 spread has no effect and each shot is aimed
                    // at the player.
                    _enemyBulletFactory.N_Way(1, 40, Mathf.PI / 3f, 0, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                yield return new WaitForSeconds(1f);
                // Fires nine type-7 bullets at 20·sin(1) ≈ 16.8. Offsets of -4 to +4 steps of 45°
                // span -180° to +180°, so the outermost two both fly directly away from the
                // player. A cycle is 2.2 s and ends right after this burst.
                _enemyBulletFactory.N_Way(9, 20 * Mathf.Sin(1), Mathf.PI / 2f / 2f, 7, transform.position);
                if (enemy.HitPoint <= 100)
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
                for (i = 0; i < 6; i++)
                {
                    _enemyBulletFactory.N_Way(1, 40, Mathf.PI / 3f, 0, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                for (i = 0; i < 3; i++)
                {
                    // Ten-way fans of type 1. The count is even, so offsets run from ±15° to ±135°
                    // in 30° steps and none points straight at the player.
                    _enemyBulletFactory.N_Way(10, 50, Mathf.PI / 2f / 3f, 1, transform.position);
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(1f);
                if (enemy.HitPoint <= 80)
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
                for (i = 0; i < 6; i++)
                {
                    _enemyBulletFactory.N_Way(1, 40, Mathf.PI / 3f, 0, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                for (i = 0; i < 10; i++)
                {
                    _enemyBulletFactory.N_Way(10, 50, Mathf.PI / 2f / 3f, 1, transform.position);
                    // Fires the same fan as wave3, ten times at 0.1 s, and the loop runs until HP
                    // reaches 0. A cycle is 1.2 + 1 + 1 = 3.2 s.
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(1f);
                if (enemy.HitPoint <= 0)
                {
                    yield break;
                }
            }
        }
    }
}
