/*
 * Runs the stage 4 enemy wave script, a timed coroutine started from Start. It spawns enemies
 * through the SpawnEnemys component on the same object, giving each a type index and a position.
 * The structure follows the other stage patterns: single and paired columns at x = ±0.5,
 * right-to-left row sweeps, zako pairs, and stacked type 4 formations. It ends with a warning
 * animation and sound, and then a type 6 spawn at (0, 1). Start must cache the components and set
 * the counts before the coroutine needs them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern
{
    public class Stage4SpawnEnemyPattern : MonoBehaviour
    {
        /// <summary>
        /// The spawn timeline is a single coroutine, so timing is expressed only through the
        /// yielded waits. Inserting or removing a wait shifts every later wave.
        /// </summary>
        private IEnumerator<YieldInstruction> SpawnPattern()
        {
            yield return new WaitForSeconds(3);
            for (var i = 0; i < 5; i++)
            {
                spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f));
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(1);
            for (var i = 0; i < 5; i++)
            {
                spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f));
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(1);
            for (var i = 0; i < 5; i++)
            {
                // Both columns spawn in the same frame, and each pair is 0.2 s after the last.
                spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f));
                spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f));
                yield return new WaitForSeconds(0.2f);
            }


            yield return new WaitForSeconds(1);
            // Five sweeps of five type 3 enemies at x = 0.8 down to -0.8, 0.1 s apart, give 25
            // enemies over about 2.5 s.
            for (var j = 0; j < 5; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(3, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.1f);
                }
            }
            
            yield return new WaitForSeconds(1);
            // This is the same sweep run ten times, which gives 50 type 3 enemies over about 5 s.
            for (var j = 0; j < 10; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(3, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.1f);
                }
            }

            yield return new WaitForSeconds(1);
            // Types 0 and 1 spawn together at (1.5, 1.5). Fifteen pairs come 0.3 s apart.
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            // These two loops lay out two rows of type 4 enemies, at y = 1.5 and then y = 1.0.
            // Each row runs x = 0.8, 0.4, 0.0, -0.4, -0.8, which forms a 5×2 grid built over about
            // 1 s.
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 1.5f));
                yield return new WaitForSeconds(0.1f);
            }
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 1f));
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(3);
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                // Type 0 now enters from the left at x = -1.5 while type 1 still enters from the
                // right.
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(3);
            // Two type 5 enemies appear together at x = ±0.5, with no delay between them.
            spawnEnemys.createEnemy(5, new Vector3(-0.5f, 2.5f));
            spawnEnemys.createEnemy(5, new Vector3(0.5f, 2.5f));

            yield return new WaitForSeconds(3);
            // A centre type 3 enemy spawns in the same frame as the first zako pair.
            spawnEnemys.createEnemy(3, new Vector3(0f, 2.5f));
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            // This sweep uses type 2 at a slower 0.2 s spacing, so 25 enemies take about 5 s.
            for (var j = 0; j < 5; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(2, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.2f);
                }
            }

            yield return new WaitForSeconds(2);
            // Four stacked rows at y = 1.5, 1.0, 0.5 and 0 extend the earlier grid to 5×4, which
            // makes 20 type 4 enemies 0.1 s apart.
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 1.5f));
                yield return new WaitForSeconds(0.1f);
            }
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 1f));
                yield return new WaitForSeconds(0.1f);
            }
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 0.5f));
                yield return new WaitForSeconds(0.1f);
            }
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 0));
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(5.0f);
            // "Show" must be a trigger parameter on the warning Animator's controller for the
            // warning to display.
            _warningAnime.SetTrigger("Show");
            _audioSource.Play();
            yield return new WaitForSeconds(5.0f);
            // The last spawn is a type 6 enemy, placed lower than the others at y = 1. The
            // coroutine finishes after this call.
            spawnEnemys.createEnemy(6, new Vector3(0, 1));
        }
        
        /// <summary>
        /// Inspector reference that must be set. Start reads its AudioSource, and the coroutine
        /// triggers its animation.
        /// </summary>
        [SerializeField] private Animator _warningAnime;
        
        
        private AudioSource _audioSource;

        SpawnEnemys spawnEnemys;
        /// <summary>
        /// A short that is zero until Start runs. At zero, the zako loops would spawn nothing.
        /// </summary>
        short _zakoEnemyCount;
        short _wave3EnemyCount;
        // Use this for initialization
        void Start()
        {
            spawnEnemys = GetComponent<SpawnEnemys>();
            // Looks up the AudioSource on the warning Animator's GameObject, which the warning
            // step later plays.
            _audioSource = _warningAnime.GetComponent<AudioSource>();
            _zakoEnemyCount = 15;
            _wave3EnemyCount = 5;
            // The counts are assigned first so the coroutine's loops use 15 and 5.
            StartCoroutine(SpawnPattern());
        }
    }
}
