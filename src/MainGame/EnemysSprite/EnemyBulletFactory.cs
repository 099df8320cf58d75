/*
 * Spawns enemy bullets from an indexed prefab array under a shared parent object. N_Way aims a fan
 * at the player, and Close lays out a fan around a fixed direction for curving bullets. Both play
 * the shot sound once per call, after spawning. Shot-pattern components reach the single scene
 * instance through getInstance, which finds it by object name and caches it in a static field.
 */
using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;
using STGandDragons.Script.MainGame.EnemysSprite;

namespace STGandDragons.Script.MainGame.EnemysSprite
{
    /// <summary>
    /// 敵弾工場制御
    /// </summary>
    public class EnemyBulletFactory : MonoBehaviour
    {
        //敵弾プレファブの数だけ格納
        [SerializeField]
        private GameObject[] _bulletPrefab;
        [SerializeField]
        private GameObject _player;
        //敵弾生成したときの親
        [SerializeField]
        GameObject _enemyBulletParent;

        static EnemyBulletFactory _enemyBulletFactory;

        /// <summary>
        /// どのタイプの敵弾を、どの場所に発射するか
        /// </summary>
        /// <param name="vecter"></param>
        /// <param name="bulletType"></param>
        /// <param name="pos"></param>
        void CreateBulletPrefab(Vector2 vecter, int bulletType, Vector3 pos)
        {
            // bulletType must be a valid index into _bulletPrefab, and that prefab must carry
            // EnemyBullet. Initialize runs right after spawning, before the bullet's first Update.
            EnemyBullet _bullet = Instantiate(_bulletPrefab[bulletType]).GetComponent<EnemyBullet>();
            _bullet.transform.position = pos;
            _bullet.transform.parent = _enemyBulletParent.transform;
            _bullet.Initialize(vecter); //方向への関数処理
        }

        /// <summary>
        /// closeタイプの弾であることを判断して
        /// 指定の方向に向かって発射 
        /// </summary>
        /// <param name="vecter"></param>
        /// <param name="bulletType"></param>
        /// <param name="pos"></param>
        void CreateCloseBulletPrefab(Vector2 vecter, int bulletType, Vector3 pos)
        {
            // The prefab at bulletType must carry EnemyBullet_Close for this path.
            EnemyBullet_Close _bullet = Instantiate(_bulletPrefab[bulletType]).GetComponent<EnemyBullet_Close>();
            _bullet.transform.position = pos;
            _bullet.transform.parent = _enemyBulletParent.transform;
            _bullet.Initialize(vecter); //方向への関数処理
        }

        /// <summary>
        /// 直進及び直進曲線の敵の発射パターン用
        /// プレイヤーを狙い撃つときに、どの信管から発射するか
        /// 例：信管１が６発、信管２が２発、とか
        /// </summary>
        /// <param name="bulletCount"></param>
        /// <param name="speed"></param>
        /// <param name="angle"></param>
        /// <param name="bulletType"></param>
        /// <param name="pos"></param>
        public void N_Way(int bulletCount, float speed, float angle, int bulletType, Vector3 pos)
        {
            int i;
            for (i = 0; i < bulletCount; i++)
            {
                //プレイヤーに向かって敵が撃つかどうか
                var distance = (Player.Instance.transform.position - pos) / 60;
                // Bullet i is offset from the player direction by (i - (n - 1) / 2) steps of
                // angle; dividing distance by 60 does not change that direction. For n = 5 and
                // angle π/3, the offsets are -120°, -60°, 0°, 60° and 120°. With an even count
                // such as 10, no bullet points straight at the player. With one bullet the offset
                // is 0, so angle has no effect.
                double rad = Mathf.Atan2(distance.y, distance.x) + (i - (bulletCount - 1d) / 2d) * angle; //＊向かうべく角度
                CreateBulletPrefab(new Vector2(Mathf.Cos((float)rad), Mathf.Sin((float)rad)) * speed, bulletType, pos); //＊記載の角度に向かって飛ぶ
            }
            SEController.Instance.PlayEnemyShootWithBulletType(bulletType);
        }

        /// <summary>
        /// 直進曲線敵専用
        /// </summary>
        /// <param name="bulletCount"></param>
        /// <param name="speed"></param>
        /// <param name="angle"></param>
        /// <param name="bulletType"></param>
        /// <param name="pos"></param>
        public void Close(int bulletCount, float speed, float angle, int bulletType, Vector3 pos)
        {
            int i;
            for (i = 0; i < bulletCount; i++)
            {
                var distance = Player.Instance.transform.position - pos;
                float range = distance.magnitude;
                //直進曲線敵の弾数指定
                double rad = Mathf.Atan2(0, 0) + (i - (bulletCount - 1d) / 2d) * angle; //＊向かうべく角度
                // Speed is scaled by 0.1 here and by 0.2 again in EnemyBullet_Close.Initialize, so
                // a speed of 30 becomes a range growth of 0.6 per second.
                CreateCloseBulletPrefab(new Vector2(Mathf.Cos((float)rad), Mathf.Sin((float)rad)) * (speed * 0.1f) , bulletType,pos); //＊記載の角度に向かって飛ぶ
            }
            SEController.Instance.PlayEnemyShootWithBulletType(bulletType);
        }
        
        /// <summary>
        /// 敵弾工場のインスタンス化
        /// </summary>
        /// <returns></returns>
        public static EnemyBulletFactory getInstance()
        {
            // Unity compares a destroyed cached component equal to null, so a factory lost with an
            // unloaded scene is looked up again by name.
            if (_enemyBulletFactory == null)
            {
                _enemyBulletFactory = GameObject.Find("EnemyBulletFactory").GetComponent<EnemyBulletFactory>();
            }
            return _enemyBulletFactory;
        }
    }
}
