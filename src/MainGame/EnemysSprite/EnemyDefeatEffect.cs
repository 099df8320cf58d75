using System;
using UnityEngine;
using UniRx;

//敵の破壊時用の白いエフェクトの独自スクリプト
namespace STGandDragons.Script.MainGame.EnemysSprite
{
    /// <summary>
    /// One-shot effect that removes itself 1.5 seconds after it starts.
    /// </summary>
    public class EnemyDefeatEffect : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            TimeSpan duration = TimeSpan.FromSeconds(1.5);
            // AddTo ties the timer to this component, so it is cancelled if the object goes away
            // first.
            Observable.Timer(duration)
                .Subscribe( _ => Destroy(gameObject))
                .AddTo(this);
        }
    }
}
