using UnityEngine;
using STGandDragons.Script.MainGame.PlayerScript;

/// <summary>
/// Empty component; it holds no logic, so any behaviour of boss point items lives elsewhere.
/// </summary>
public class BossPointItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
