/*
 * Sets a UI text to the given message, then fires the animator's ShowDialog trigger to play the
 * dialog box animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STGandDragons.Script.Training.CharacterSelect
{
    public class Dialog : MonoBehaviour
    {
        [SerializeField] Text _text;

        Animator _animator;

        void Start()
        {
            _animator = GetComponent<Animator>();
        }

        public void ShowDialogBox(string text)
        {
            _text.text = text;
            // Needs Start to have run first, since the animator is only fetched there.
            _animator.SetTrigger("ShowDialog");
        }
    }
}
