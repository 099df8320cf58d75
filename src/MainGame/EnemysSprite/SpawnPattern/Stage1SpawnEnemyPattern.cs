/*
 * Scripts a stage's enemy schedule as one coroutine started from Start. It spawns through the
 * SpawnEnemys component on the same GameObject, using prefab indices 0 to 4 at fixed points with
 * fixed waits between groups. Near the end it fires the warning animator's Show trigger and plays
 * the AudioSource on that animator's GameObject. Five seconds later it spawns index 4 once, and
 * the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern
{
    public class Stage1SpawnEnemyPattern : MonoBehaviour
    {
        SpawnEnemys spawnEnemys;

        [SerializeField]
        private Animator _warningAnime;
        private AudioSource _audioSource;

        /// <summary>
        /// Loop counts set in Start: 10 iterations for the index 0 and 1 groups, and 5 spawns per
        /// pass of the index 2 sweeps.
        /// </summary>
        private short _zakoEnemyCount;
        private short _wave3EnemyCount;

        void Start()
        {

            spawnEnemys = GetComponent<SpawnEnemys>();

            // _warningAnime must be assigned in the Inspector and carry an AudioSource on its
            // GameObject, because both are used before the final spawn.
            _audioSource = _warningAnime.GetComponent<AudioSource>();

            _zakoEnemyCount = 10;
            _wave3EnemyCount = 5;

            StartCoroutine(SpawnPattern());
        }

        private IEnumerator<YieldInstruction> SpawnPattern()
        {
            yield return new WaitForSeconds(3.0f);

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2.0f);

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2.0f);

            for (int i = 0; i < _wave3EnemyCount; i++)
            {


                // Steps the spawn x from right to left: for i = 0 to 4 the x values are 0.8, 0.4,
                // 0.0, -0.4 and -0.8.
                float wave3EnemyPos = -0.4f * i;

                spawnEnemys.createEnemy(2, new Vector3(0.8f + wave3EnemyPos, 2.5f, 0f));
                yield return new WaitForSeconds(1.0f);

            }
            yield return new WaitForSeconds(2.0f);

            spawnEnemys.createEnemy(3, new Vector3(0f, 2.5f, 0f));

            yield return new WaitForSeconds(3.0f);

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(3.0f);



            spawnEnemys.createEnemy(3, new Vector3(-0.5f, 2.5f, 0f));
            spawnEnemys.createEnemy(3, new Vector3(0.5f, 2.5f, 0f));

            yield return new WaitForSeconds(3.0f);

            // No wait separates this spawn from the group below, so it appears in the same frame
            // as that group's first pair.
            spawnEnemys.createEnemy(3, new Vector3(0f, 2.5f, 0f));

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2.0f);


            // Repeats the five-point sweep five times at 0.2 s per spawn, giving 25 index 2
            // enemies over 5 s with no pause before the next group.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < _wave3EnemyCount; i++)
                {


                    float wave8EnemyPos = -0.4f * i;

                    spawnEnemys.createEnemy(2, new Vector3(0.8f + wave8EnemyPos, 2.5f, 0f));
                    yield return new WaitForSeconds(0.2f);

                }
            }



            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(5.0f);

            // The warning comes 5 s after the last group ends and 5 s before index 4 is spawned.
            _warningAnime.SetTrigger("Show");
            _audioSource.Play();

            yield return new WaitForSeconds(5.0f);

            spawnEnemys.createEnemy(4, new Vector3(0f, 2.5f, 0f));


        }
    }
}
