/*
 * Drives the stage 5 enemy timeline as one coroutine launched in Start. The timeline spawns
 * enemies by type index and position through the SpawnEnemys component on this GameObject. Waves
 * combine long type 3 sweeps, 5×4 grids of type 4, a row of type 5, zako pairs, and repeated type
 * 5 spawns. It closes with a warning animation and sound, and then a type 6 spawn at (0, 2.5). The
 * counts and component references set in Start are read throughout the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern
{
    public class Stage5SpawnEnemyPattern : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned in the inspector. It supplies both the warning animation and, through
        /// its GameObject, the warning sound.
        /// </summary>
        [SerializeField] private Animator _warningAnime;

        /// <summary>
        /// Found with GetComponent in Start, so a SpawnEnemys component must sit on the same
        /// GameObject.
        /// </summary>
        private SpawnEnemys spawnEnemys;

        /// <summary>
        /// Each yield hands control back to Unity until the wait elapses. Spawns between two yields
        /// all happen in the same frame.
        /// </summary>
        private IEnumerator<YieldInstruction> SpawnPattern()
        {
            yield return new WaitForSeconds(3);

            // Ten sweeps of five type 3 enemies, at x = 0.8, 0.4, 0.0, -0.4, -0.8, give 50 enemies
            // 0.1 s apart. That takes about 5 s.
            for (var j = 0; j < 10; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(3, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.1f);
                }
            }
            
            yield return new WaitForSeconds(2);
            
            // The four loops stack rows at y = 1.5, 1.0, 0.5 and 0. Together they build a 5×4 grid
            // of 20 type 4 enemies, right to left and top to bottom.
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
            
            yield return new WaitForSeconds(1);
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
            // This row reuses the x sweep for type 5 enemies, but spaces them 0.5 s apart. Five
            // enemies therefore take about 2.5 s.
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(5, new Vector3(0.8f + enemyPos, 2.5f));
                yield return new WaitForSeconds(0.5f);
            }
            

            yield return new WaitForSeconds(3);
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                // Types 0 and 1 share the spawn point (1.5, 1.5), and 15 pairs arrive 0.3 s apart.
                spawnEnemys.createEnemy(0, new Vector3(1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            // This loop is bounded by _zakoEnemyCount but spawns type 3 pairs at x = ±0.5. That
            // gives 15 pairs and 30 enemies over about 4.5 s.
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f));
                spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(3);
            for (var j = 0; j < 10; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(3, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.1f);
                }
            }

            
            yield return new WaitForSeconds(3);
            // Two type 5 enemies at x = ±0.5 appear in one frame.
            spawnEnemys.createEnemy(5, new Vector3(-0.5f, 2.5f));
            spawnEnemys.createEnemy(5, new Vector3(0.5f, 2.5f));

            yield return new WaitForSeconds(3);
            // A third type 5 enemy at the centre spawns together with the first zako pair, because
            // no wait separates them.
            spawnEnemys.createEnemy(5, new Vector3(0f, 2.5f));
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            // The type 2 sweep runs at 0.2 s spacing, so 25 enemies take about 5 s.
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
            // This repeats the 5×4 type 4 grid from earlier in the stage.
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
            // The "Show" trigger must exist on the warning Animator's controller. The sound plays
            // in the same frame.
            _warningAnime.SetTrigger("Show");
            _audioSource.Play();
            yield return new WaitForSeconds(5.0f);
            // The final spawn is a type 6 enemy, 5 s after the warning, and it ends the coroutine.
            spawnEnemys.createEnemy(6, new Vector3(0, 2.5f));
        }
        
        private AudioSource _audioSource;

        /// <summary>
        /// Both counts are shorts that default to zero. Start sets them before the coroutine's
        /// loops read them.
        /// </summary>
        short _zakoEnemyCount;
        short _wave3EnemyCount;
        // Use this for initialization
        void Start()
        {
            spawnEnemys = GetComponent<SpawnEnemys>();
            // Requires _warningAnime to be assigned and its GameObject to carry an AudioSource for
            // the warning sound.
            _audioSource = _warningAnime.GetComponent<AudioSource>();
            _zakoEnemyCount = 15;
            _wave3EnemyCount = 5;
            // Launched after all fields are set, so the first wave sees the final counts.
            StartCoroutine(SpawnPattern());
        }
    }
}
