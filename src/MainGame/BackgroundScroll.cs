/*
 * Moves this object down by _scrollSpeed units per second. Once it reaches y = −_imageSize, it
 * jumps to y = _imageSize, so with a size of 10 it cycles between −10 and 10.
 */
using UnityEngine;

namespace STGandDragons.Script.MainGame
{
    public class BackgroundScroll : MonoBehaviour
    {
        [SerializeField]
        private float _scrollSpeed;

        [SerializeField]
        private float _imageSize;

        private void Update()
        {
            //yに-(マイナス)をかけるのは下へ移動するため
            transform.Translate(0f, -_scrollSpeed * Time.deltaTime, 0f);
            if (transform.position.y <= -_imageSize)
            {
                // The jump also resets x and z to 0.
                transform.position = new Vector3(0, _imageSize, 0);
            }
        }
    }
}
