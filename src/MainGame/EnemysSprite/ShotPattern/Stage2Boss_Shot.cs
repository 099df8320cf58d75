/*
 * Fires the stage 2 boss's bullets in four HP bands, using the same sequential 200/100/80 checks
 * as the stage 1 boss. It mixes aimed fans from N_Way with rings of curving bullets from Close.
 * The first three waves repeat until HP crosses their band's lower bound at the end of a cycle,
 * while wave4 runs a fixed count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage2Boss_Shot : MonoBehaviour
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
            if (enemy.HitPoint > 200)
            {
                yield return StartCoroutine(wave1());
            }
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

        IEnumerator<YieldInstruction> wave1()
        {
            while (true)
            {
                int i;
                for (i = 0; i < 6; i++)
                {
                    // Every 0.5 s, fires a 23-bullet ring at 2π/23 spacing plus a 10-way type-9
                    // fan with 36° steps spanning ±162°.
                    _enemyBulletFactory.N_Way(23, 40, 2 * Mathf.PI / 23f, 6, transform.position);
                    _enemyBulletFactory.N_Way(10, 60, Mathf.PI / 5f, 9, transform.position);
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(2f);
                for (i = 0; i < 6; i++)
                {
                    // Fires two five-bullet Close rings at 72° spacing, centred on +x, using
                    // prefab types 10 and 11, which must carry EnemyBullet_Close. A full wave1
                    // cycle lasts 10 s.
                    _enemyBulletFactory.Close(5, 30, 2 * Mathf.PI / 5f, 10, transform.position);
                    _enemyBulletFactory.Close(5, 30, 2 * Mathf.PI / 5f, 11, transform.position);
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(2f);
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
                for (i = 0; i < 3; i++)
                {
                    // Three single aimed shots. The wave2 cycle is 0.6 + 3 + 2 = 5.6 s.
                    _enemyBulletFactory.N_Way(1, 60, Mathf.PI / 3f, 2, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                for (i = 0; i < 6; i++)
                {
                    // Eight bullets at 45° spacing give offsets of ±22.5° to ±157.5° around +x, so
                    // none runs along +x itself.
                    _enemyBulletFactory.Close(8, 30, Mathf.PI / 4f, 10, transform.position);
                    _enemyBulletFactory.Close(8, 30, Mathf.PI / 4f, 11, transform.position);
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(2f);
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
                    _enemyBulletFactory.N_Way(1, 80, Mathf.PI / 3f, 0, transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                for (i = 0; i < 10; i++)
                {
                    // Ten-way fans at speed 100 and 30° spacing every 0.1 s. One cycle is 1.2 + 1
                    // + 1 = 3.2 s.
                    _enemyBulletFactory.N_Way(10, 100, Mathf.PI / 6f, 1, transform.position);
                    yield return new WaitForSeconds(0.1f);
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
            int i;
            // No loop and no HP check. After fifteen pairs of 36°-spaced rings, one second apart,
            // this coroutine ends and so does BossShotPattern, leaving the boss without further
            // shots whatever its HP.
            for (i = 0; i < 15; i++)
            {
                _enemyBulletFactory.Close(10, 30, 2 * Mathf.PI / 10f, 10, transform.position);
                _enemyBulletFactory.Close(10, 30, 2 * Mathf.PI / 10f, 11, transform.position);
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
