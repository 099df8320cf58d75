/*
 * Moves a straight enemy bullet: the factory passes a velocity through Initialize, Update feeds it
 * to the Rigidbody2D and turns the sprite to face it, and the bullet is destroyed when it goes off
 * screen or touches any trigger. When the same object also has EnemyBullet_Close, _straight is
 * set, and this component only handles the trigger destruction, leaving movement and lifetime to
 * that component.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame.EnemysSprite
{
    /// <summary>
    /// 敵弾制御(直進と直進曲線が対象)
    /// </summary>
    public class EnemyBullet : MonoBehaviour
    {
        //敵弾が移動するときに使用する物理演算用コンポーネント
        private Rigidbody2D _rigidbody;
        //敵弾が移動するときの速さ
        Vector2 velocity = new Vector2();
        //敵弾が直進かどうか判定する変数
        private bool _straight;

        void Awake()
        {
            _rigidbody = GetComponent<Rigidbody2D>();
            if (GetComponent<EnemyBullet_Close>() == null)
            {
                _straight = false;
            }
            else
            {
                _straight = true;
            }
        }

        /// <summary>
        /// 着弾先を決め終わって速度が決まったタイミングで方向別に回転処理を行う
        /// </summary>
        /// <param name="velocity"></param>
        public void Initialize(Vector2 velocity)
        {
            if (_straight == false)
            {
                this.velocity = velocity; //向かう方向
            }
        }
        // Update is called once per frame
        void Update()
        {
            if (_straight == false)
            {
                // A factory speed of 40 gives a body velocity of about 0.67 units per second.
                _rigidbody.velocity = velocity * (1f / 60f); //1フレーム(60fps)分の速度
                // Atan2(x, -y) gives 0 for a downward velocity and 90 degrees for (1, 0), so the
                // sprite's unrotated heading is downward.
                _rigidbody.rotation = Mathf.Atan2(velocity.x, -velocity.y) * Mathf.Rad2Deg; //回転処理
            }
        }

        void OnBecameInvisible()
        {
            if (_straight == false)
            {
                Destroy(gameObject);
            }
        }

        private void OnTriggerEnter2D()
        {
            Destroy(gameObject);
        }
    }
}
