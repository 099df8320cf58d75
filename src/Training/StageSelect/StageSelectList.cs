/*
 * Creates five stage buttons under this object, passing each one its index and its saved unlock
 * flag.
 */
using UnityEngine;

namespace STGandDragons.Script.Training.StageSelect
{
    public class StageSelectList : MonoBehaviour
    {
        [SerializeField]
        private GameObject _buttonPrefab;

        private bool[] _unlock;
        // Start is called before the first frame update
        void Start ()
        {
            // The saved array needs at least five entries, or _unlock[i] throws.
            _unlock = PlayerPrefsX.GetBoolArray ("StageUnlock");
            for(int i = 0; i < 5; i ++)
            {
                GameObject stageButton = Instantiate (_buttonPrefab);
                stageButton.GetComponent<StageSelectButton> ().StageNum = i;
                stageButton.GetComponent<StageSelectButton>().Unlock = _unlock[i];
                // Passing false keeps the prefab's local layout values instead of its world
                // position.
                stageButton.transform.SetParent (transform, false);
            }
        }
    }
}
