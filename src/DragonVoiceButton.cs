using UnityEngine;
using UnityEngine.UI;

public class DragonVoiceButton : MonoBehaviour
{
    [SerializeField]
    private AudioSource[] voices;

    // Start is called before the first frame update
    private void Start ()
    {
        //ボタンのイベントに登録する
        GetComponent<Button> ().onClick.AddListener (() =>
        {
            //複数ボイスから1つ選ぶ
            AudioSource voice = voices[Random.Range (0, voices.Length)];

            //音の高さをランダムにする
            voice.pitch = Random.Range (0.7f, 1.5f);
            voice.Play ();
        });
    }
}
