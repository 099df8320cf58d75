/*
 * Two seconds after Start, fires five pairs of nine-bullet Close rings, 40° apart, at 0.1 s
 * intervals, then stops. It reads no HP or Alive flag, and the coroutine ends when the object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite.ShotPattern
{
    public class Stage2MiniBoss_Shot : MonoBehaviour
    {
        private EnemyBulletFactory _enemyBulletFactory;

        // Start is called before the first frame update
        void Start()
        {
            _enemyBulletFactory = EnemyBulletFactory.getInstance();
            StartCoroutine(ShotPattern());
        }

        IEnumerator<YieldInstruction> ShotPattern()
        {
            yield return new WaitForSeconds(2f);
            int i;
            for (i = 0; i < 5; i++)
            {
                _enemyBulletFactory.Close(9, 40, 2 * Mathf.PI / 9f, 4, transform.position);
                _enemyBulletFactory.Close(9, 40, 2 * Mathf.PI / 9f, 5, transform.position);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
