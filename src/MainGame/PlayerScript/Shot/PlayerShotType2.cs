/*
 * Destroys its object _lifeTime milliseconds after Start. AddTo ties the timer to this component,
 * so the timer is dropped if the object is destroyed sooner.
 */
using UnityEngine;
using System;
using UniRx;

namespace STGandDragons.Script.MainGame.PlayerScript.Shot
{
    public class PlayerShotType2 : MonoBehaviour
    {
        [SerializeField]
        private float _lifeTime;

        void Start()
        {
            Observable.Timer(TimeSpan.FromMilliseconds(_lifeTime))
                .Subscribe(_ => Destroy(gameObject))
                .AddTo(this);
        }
    }
}
