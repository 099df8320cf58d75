using UnityEngine;
using STGandDragons.Script.MainGame.UI;

namespace STGandDragons.Script.MainGame.EnemysSprite
{
    /// <summary>
    /// Needs an Enemy on the same object, because Start reads its HitPoint to size the bar.
    /// </summary>
    public class Boss : MonoBehaviour
    {
        private BossHitPointBer _hpBer;
        private Enemy _enemy;
        private GameOver _gameOver;
        // Start is called before the first frame update
        void Start()
        {
            _enemy = GetComponent<Enemy>();
            _gameOver = GameOver.getInstance();
            _hpBer = BossHitPointBer.getInstance();
            // The bar is shown with the boss's starting HP, so the Enemy's serialized HP must
            // already be set.
            _hpBer.ShowHPBer(_enemy.HitPoint);
        }

        // Update is called once per frame
        void Update()
        {
            // Pushes the current HP to the bar every frame, so damage shows without any event
            // wiring.
            _hpBer.UISubstitution(_enemy.HitPoint);
        }

        /// <summary>
        /// Runs whenever this object is destroyed, but calls GameClear only for a defeated boss, not
        /// for one that left the screen or went with its scene.
        /// </summary>
        private void OnDestroy()
        {
            if (_enemy.HitPoint > 0)
            {
                return;
            }
            _gameOver.GameClear();
            if(null != SEController.Instance.bossDestroyed)
            {
                SEController.Instance.bossDestroyed.Play();
            }
        }
    }
}
