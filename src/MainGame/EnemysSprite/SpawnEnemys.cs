/*
 * Creates enemies from a prefab list picked by index and parents them under this spawner's
 * transform.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite
{
    public class SpawnEnemys : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] enemysPrefab;

        [SerializeField]

        private GameObject enemyBulletParent;
        
        /// <summary>
        /// enemyType must be a valid index into enemysPrefab, and that prefab must carry an Enemy
        /// component. The parent is set after the position, and the parent setter keeps world
        /// placement, so SpawnPos stays the world position.
        /// </summary>
        public void createEnemy(int enemyType, Vector3 SpawnPos)
        {
            Enemy _enemy = Instantiate(enemysPrefab[enemyType]).GetComponent<Enemy>();
            _enemy.transform.position = SpawnPos;
            _enemy.transform.parent = transform;
        }

    }
}
