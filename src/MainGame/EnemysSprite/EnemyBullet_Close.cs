/*
 * Moves a curving enemy bullet in polar form around the point where it was spawned. Its angle and
 * its distance from that point each follow a constant-acceleration formula in elapsed time, and
 * the sprite is turned along the resulting velocity. Initialize fixes the origin, start angle and
 * distance rate, and a 4.5-second timer destroys the bullet.
 */
using System;
using UnityEngine;
using UniRx;

//直進曲線の弾関係のスクリプト
namespace STGandDragons.Script.MainGame.EnemysSprite
{
    public class EnemyBullet_Close : MonoBehaviour
    {
        [SerializeField]
        private Vector2 origin = Vector2.zero;    // 起点

        [SerializeField]
        private float angleAccel = 1;  // 角度の加速分

        [SerializeField]
        private float angle0;     // 初期角度
        [SerializeField]
        private float angleVelocity;  // 角速度

        [SerializeField]
        private float rangeAccel = 1; // 動く直線の長さの加速分

        [SerializeField]
        private float range0;     // 加速の開始値
        [SerializeField]
        private float rangeVelocity = 1; // 動く直線の長さの加速値

        private float t;           // 経過時間

        // Start is called before the first frame update
        void Start()
        {
            TimeSpan duration = TimeSpan.FromSeconds(4.5);
            // AddTo(this) cancels the timer if the bullet is destroyed sooner, for example by a
            // trigger hit.
            Observable.Timer(duration)
                .Subscribe(_ =>
                {
                    Destroy(this.gameObject);
                })
                .AddTo(this);
        }

        /// <summary>
        /// 原点の設定
        /// 移動する直線の速度を0.2倍にする
        /// </summary>
        /// <param name="velocity"></param>
        public void Initialize(Vector2 velocity)
        {
            origin = transform.position; //原点の初期化
            angle0 = Mathf.Atan2(velocity.y, velocity.x);  // 弾の方向
            rangeVelocity = velocity.magnitude * 0.2f;     // 弾の速度
        }
        // Update is called once per frame
        void Update()
        {
            // Example with angleAccel 1, rangeAccel 1, range0 0 and rangeVelocity 0.6: at t = 1
            // the angle is angle0 + 0.5 + angleVelocity radians and the distance is 1.1.
            t += Time.deltaTime;

            // 進む向きベクトル
            float angle = angleAccel / 2f * t * t + angleVelocity * t + angle0;

            // 進む距離
            float range = rangeAccel / 2f * t * t + rangeVelocity * t + range0;

            // 進んだベクトルを足して現在位置を出す
            transform.position = origin + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * range;

            // 速度
            float angleV = angleAccel * t + angleVelocity;

            // スピード
            float rangeV = rangeAccel * t + rangeVelocity;

            // The velocity is the time derivative of range·(cos, sin): the radial part
            // rangeV·(cos, sin) plus the sideways part range·angleV·(-sin, cos).
            var velocity = new Vector2
            {
                x = -Mathf.Sin(angle) * angleV * range + Mathf.Cos(angle) * rangeV,
                y = +Mathf.Cos(angle) * angleV * range + Mathf.Sin(angle) * rangeV
            };

            // Uses the same facing rule as EnemyBullet, where a downward velocity gives no
            // rotation.
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(velocity.x, -velocity.y) * Mathf.Rad2Deg, Vector3.forward);
        }
    }
}
