/*
 * Tracks an enemy's hit points and handles its death. Each trigger contact subtracts the touching
 * PlayerShot's ThermalPower from HP. A per-frame observable notices HP at or below zero once; it
 * then plays the destroy sound, spawns the effect, drops items and clears _alive, after which
 * Update destroys the object. Leaving the camera view also clears _alive, so the object is
 * destroyed without those death steps. The shot-pattern components read Alive and HitPoint to stop
 * or switch firing.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using STGandDragons.Script.MainGame.PlayerScript;

//Enemy親クラス
namespace STGandDragons.Script.MainGame.EnemysSprite
{
    public class Enemy : MonoBehaviour
    {
        [Header("敵のパラメーター")]
        [SerializeField]
        private float _hitPoint;
        [SerializeField]
        private bool _alive;
        [SerializeField]
        private GameObject _effectPlefab;

        [SerializeField]
        private int _score;
        [SerializeField]
        private GameObject _itemPlefab;

        public bool Alive
        {
            get { return _alive; }
            set { _alive = value; }
        }

        public float HitPoint
        {
            get { return _hitPoint; }
        }

        SpriteRenderer spriteRenderer;
        // Start is called before the first frame update
        void Start()
        {
            _alive = true;
            // Take(1) makes the death steps run once even if more shots land before the object is
            // gone. HP is not clamped and can fall below zero.
            this.UpdateAsObservable()
                .Where(_ => _hitPoint <= 0)
                .Take(1)
                .Subscribe(_ =>
                {   
                    SEController.Instance.enemyDestroyed.Play();
                
                    var effect = Instantiate(_effectPlefab).GetComponent<ParticleSystem>();
                    effect.transform.position = transform.position;
                    DropItem();
                    _alive = false;
                });                
        }

        // Update is called once per frame
        void Update()
        {
            if(!_alive)
            {
                Destroy(gameObject);
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Expects the other collider to carry a PlayerShot. For example, HP 10 hit with power
            // 4 leaves 6 and plays the damage sound, while a hit that reaches 0 or less plays no
            // sound here.
            _hitPoint = HitPoint - other.gameObject.GetComponent<STGandDragons.Script.MainGame.PlayerScript.PlayerShot>().ThermalPower; 
            if(HitPoint > 0)
            {
                SEController.Instance.enemyDamaged.Play();
            }
        }

        private void OnBecameInvisible()
        {
            _alive = false;
        }

        private void DropItem()
        {
            int i;
            // Drops _score items, each offset by up to 0.3 in x and y from the enemy. A score of 0
            // drops none.
            for(i = 0; i < _score; i++)
            {
                GameObject _item = Instantiate(_itemPlefab);
                Vector3 dropItemPos = new Vector3(transform.position.x + UnityEngine.Random.Range(-0.3f,0.3f)
                 , transform.position.y + UnityEngine.Random.Range(-0.3f, 0.3f), 0);
                _item.transform.position = dropItemPos;
            }
        }
    }
}
