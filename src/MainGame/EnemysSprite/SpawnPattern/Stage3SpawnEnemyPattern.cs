/*
 * Runs a fixed, timed enemy wave script for one stage. Start caches the SpawnEnemys component and
 * the AudioSource next to the warning Animator, sets the two counts, and then launches the
 * SpawnPattern coroutine. The coroutine alternates waits with createEnemy calls, passing an enemy
 * type index and a spawn position. It ends by showing a warning, playing its sound, and spawning a
 * type 5 enemy. The script runs once per Start and does not repeat or loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern
{
    public class Stage3SpawnEnemyPattern : MonoBehaviour
    {
        /// <summary>
        /// Each yielded WaitForSeconds pauses the script in scaled game time. The total runtime is
        /// therefore the sum of all waits, and a wave's length is its count multiplied by its
        /// per-spawn delay.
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

            yield return new WaitForSeconds(2);
            for (var i = 0; i < 5; i++)
            {
                // The pair is created in the same frame, so two columns at x = ±0.5 advance
                // together, five rows 0.2 s apart.
                spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f));
                spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f));
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(1);
            for (var i = 0; i < _wave3EnemyCount; i++)
            {
                // Steps x by -0.4 per enemy from 0.8. For i = 0..4 this gives x = 0.8, 0.4, 0.0,
                // -0.4, -0.8, which sweeps one row from right to left.
                var enemyPos = -0.4f * i;
                spawnEnemys.createEnemy(4, new Vector3(0.8f + enemyPos, 2.5f));
                yield return new WaitForSeconds(1.0f);
            }

            yield return new WaitForSeconds(3);
            // Five passes of the five-column sweep give 25 type 2 enemies. They come 0.1 s apart,
            // which takes about 2.5 s in all.
            for (var j = 0; j < 5; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(2, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.1f);
                }
            }

            yield return new WaitForSeconds(1);
            // Types 0 and 1 share the point (1.5, 1.5). With _zakoEnemyCount = 15 this makes 15
            // pairs over about 4.5 s.
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            for (var i = 0; i < 5; i++)
            {
                spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f));
                spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f));
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(3);
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(3);
            spawnEnemys.createEnemy(4, new Vector3(-0.5f, 2.5f));
            spawnEnemys.createEnemy(4, new Vector3(0.5f, 2.5f));

            yield return new WaitForSeconds(3);
            // The lone type 3 enemy at x = 0 is created in the same frame as the first zako pair,
            // because no wait comes between them.
            spawnEnemys.createEnemy(3, new Vector3(0f, 2.5f));
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2);
            for (var j = 0; j < 5; j++)
            {
                for (var i = 0; i < _wave3EnemyCount; i++)
                {
                    var enemyPos = -0.4f * i;
                    spawnEnemys.createEnemy(2, new Vector3(0.8f + enemyPos, 2.5f));
                    yield return new WaitForSeconds(0.2f);
                }
            }

            // No wait precedes this loop, so it begins right after the last 0.2 s delay of the
            // previous sweep.
            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(5.0f);
            // The trigger name must match a trigger parameter on the warning Animator's
            // controller. Otherwise the warning does not show, although the timing and spawn still
            // proceed.
            _warningAnime.SetTrigger("Show");
            _audioSource.Play();
            yield return new WaitForSeconds(5.0f);
            // The final spawn comes 5 s after the warning, and it is the last step before the
            // coroutine ends.
            spawnEnemys.createEnemy(5, new Vector3(0, 2.5f));
        }
        
        /// <summary>
        /// Must be assigned in the inspector, because Start reads its AudioSource and the coroutine
        /// sets its trigger.
        /// </summary>
        [SerializeField] private Animator _warningAnime;

        private AudioSource _audioSource;

        SpawnEnemys spawnEnemys;
        /// <summary>
        /// Left as a field rather than a constant. Its default of 0 would make every zako loop
        /// spawn nothing, so Start must set it before the waves run.
        /// </summary>
        short _zakoEnemyCount;
        /// <summary>
        /// Used both as the column count of the x sweep and as the enemy count of the type 4 wave.
        /// </summary>
        short _wave3EnemyCount;
        // Use this for initialization
        void Start()
        {
            spawnEnemys = GetComponent<SpawnEnemys>();
            // Expects an AudioSource on the same GameObject as the warning Animator. It is read
            // once here and played in the coroutine.
            _audioSource = _warningAnime.GetComponent<AudioSource>();
            _zakoEnemyCount = 15;
            _wave3EnemyCount = 5;
            // Started after the counts are assigned, so the loops read 15 and 5.
            StartCoroutine(SpawnPattern());
        }
    }
}
