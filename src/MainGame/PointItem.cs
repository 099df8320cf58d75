/*
 * Pulls a point item toward the player at _speed units per second, and destroys it on contact with
 * any collider whose object has a Player component.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using UniRx;

namespace STGandDragons.Script.MainGame
{
    public class PointItem : MonoBehaviour
    {
        [SerializeField]
        private float _speed;

        private void Update()
        {
            //player座標との差分計算
            Vector3 targetPosition = new Vector3(SingletonMonoBehaviour<Player>.Instance.transform.position.x,
                                                SingletonMonoBehaviour<Player>.Instance.transform.position.y + 0.078f,
                                                SingletonMonoBehaviour<Player>.Instance.transform.position.z);
            // The target is 0.078 above the player's position. Normalizing the difference keeps
            // the speed independent of distance, and a zero difference normalizes to zero, so the
            // item stops.
            Vector3 sa = targetPosition - transform.position;

            //方向設定
            Vector3 myVector3 = sa.normalized;

            //進める
            transform.position = transform.position + myVector3 * _speed * Time.deltaTime;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
             if (other.GetComponent<Player>())
                 Destroy(gameObject);
        }

    }
}
