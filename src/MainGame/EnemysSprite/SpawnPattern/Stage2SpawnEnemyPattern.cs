/*
 * Scripts a stage's enemy schedule in one coroutine, built like Stage1SpawnEnemyPattern but
 * denser. Start finds SpawnEnemys on the same GameObject, takes the AudioSource from the warning
 * animator's GameObject, and starts SpawnPattern. SpawnPattern spawns prefab indices 0 to 4 at
 * fixed points with fixed waits. The index 0 and 1 groups run 15 iterations each, and a warning
 * trigger, a sound and a single index 4 spawn close the schedule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.SpawnPattern
{

    public class Stage2SpawnEnemyPattern : MonoBehaviour
    {

        SpawnEnemys spawnEnemys;

        [SerializeField]
        private Animator _warningAnime;
        private AudioSource _audioSource;


        private short _zakoEnemyCount;
        private short _wave3EnemyCount;

        void Start()
        {

            spawnEnemys= GetComponent<SpawnEnemys>();

            _audioSource = _warningAnime.GetComponent<AudioSource>();

            // With 15 iterations, each paired group spawns 30 enemies over 4.5 s at 0.3 s per
            // step.
            _zakoEnemyCount = 15;
            _wave3EnemyCount = 5;

            StartCoroutine(SpawnPattern());
        }

        private IEnumerator<YieldInstruction> SpawnPattern()
        {
            yield return new WaitForSeconds(3.0f);

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                // In this group and the next, both prefabs spawn at the same point (1.5, 1.5).
                // Later groups put index 0 at -1.5 and index 1 at 1.5.
                spawnEnemys.createEnemy(0, new Vector3(1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }


            yield return new WaitForSeconds(1.0f);

            // Ten passes of the five-point sweep at 0.1 s per spawn give 50 index 2 enemies over 5
            // s. In each pass x steps through 0.8, 0.4, 0.0, -0.4 and -0.8.
            for (int j = 0; j < 10; j++)
            {
                for (int i = 0; i < _wave3EnemyCount; i++)
                {
                    float enemyPos = -0.4f * i;

                    spawnEnemys.createEnemy(2, new Vector3(0.8f + enemyPos, 2.5f, 0f));
                    yield return new WaitForSeconds(0.1f);
                }
            }
            
            yield return new WaitForSeconds(1.0f);


            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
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

            // This spawn lands in the same frame as the first pair of the group below, since no
            // wait comes between them.
            spawnEnemys.createEnemy(3, new Vector3(0f, 2.5f, 0f));

            for (int i = 0; i < _zakoEnemyCount; i++)
            {
                spawnEnemys.createEnemy(0, new Vector3(-1.5f, 1.5f, 0f));
                spawnEnemys.createEnemy(1, new Vector3(1.5f, 1.5f, 0f));
                yield return new WaitForSeconds(0.3f);
            }



            yield return new WaitForSeconds(2.0f);


            // Five slower passes at 0.2 s per spawn give 25 enemies over 5 s, and the next group
            // follows with no pause.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < _wave3EnemyCount; i++)
                {

                    float enemyPos = -0.4f * i;

                    spawnEnemys.createEnemy(2, new Vector3(0.8f + enemyPos, 2.5f, 0f));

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


            // The warning comes 5 s after the final group's last spawn and 5 s before the index 4
            // spawn, after which the coroutine ends.
            _warningAnime.SetTrigger("Show");
            _audioSource.Play();


            yield return new WaitForSeconds(5.0f);

            spawnEnemys.createEnemy(4, new Vector3(0f, 2.5f, 0f));

        }

    }
}
