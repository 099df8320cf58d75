/*
 * Moves a player bullet at a fixed velocity, turns it to face its direction of travel, and removes
 * it once no camera renders it. Spawners call Initialize right after Instantiate. On any trigger
 * contact a non-laser bullet spawns its particle effect and destroys itself, while a laser bullet
 * passes through.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame.PlayerScript
{
    public class PlayerShot : MonoBehaviour
    {
        [SerializeField]
        private GameObject _effectPrefab;

        [SerializeField]
        private float _thermalPower;

        [SerializeField]
        private bool _razerMode;

        private Rigidbody2D _rigidbody;
        private Vector2 velocity;

        void Awake()
        {
            _rigidbody = GetComponent<Rigidbody2D>();
        }

        public void Initialize(Vector2 velocity)
        {
            this.velocity = velocity;

        }

        private void Update()
        {
            // The stored vector is scaled by 1/60, so a value of (0, 200) gives a rigidbody speed
            // of about 3.33 units per second, straight up.
            _rigidbody.velocity = velocity * (1f / 60f);

            // Atan2(-x, y) gives 0 degrees for straight up and 90 for straight left, keeping the
            // sprite's up axis on its path.
            _rigidbody.rotation = Mathf.Atan2(-velocity.x, velocity.y) * Mathf.Rad2Deg;
        }

        private void OnBecameInvisible()
        {
            // In the editor, the Scene view camera also counts as rendering the bullet.
            Destroy(gameObject);
        }

        private void OnTriggerEnter2D()
        {
            if (!_razerMode)//レーザーでない場合
            {
                var effect = Instantiate(_effectPrefab).GetComponent<ParticleSystem>();

                effect.transform.position = transform.position;

                Destroy(gameObject);
            }
        }

        public float ThermalPower
        {
            get { return _thermalPower; }
            set { _thermalPower = value; }
        }
    }
}
