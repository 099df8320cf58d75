/*
 * Drives the boss health bar through a static instance set in Awake. ShowHPBer plays the Show
 * animation and sets the 0..maxHP range, and UISubstitution sets the current value. Slider and
 * Animator are looked up in Start, so neither method works before Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.MainGame.UI
{
    public class BossHitPointBer : MonoBehaviour
    {
        private Slider _slider;
        private Animator _sliderAnime;
        private static BossHitPointBer _bossHPBer;


        void Awake()
        {
            _bossHPBer = this;
        }

        // Use this for initialization
        void Start()
        {
            _slider = GetComponent<Slider>();
            _sliderAnime = GetComponent<Animator>();
        }

        public void ShowHPBer(float maxHP)
        {
            _sliderAnime.SetTrigger("Show");
            _slider.maxValue = maxHP;
            _slider.minValue = 0;
        }

        public void UISubstitution(float enemyHP)
        {
            // Unity's Slider clamps the value to the range set in ShowHPBer.
            _slider.value = enemyHP;
        }

        public static BossHitPointBer getInstance()
        {
            return _bossHPBer;
        }
    }
}
