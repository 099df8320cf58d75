using UnityEngine;
using STGandDragons.Script.MainGame.UI;
using STGandDragons.Script.MainGame.PlayerScript;
using STGandDragons.Script.MainGame.EnemysSprite;

/// <summary>
/// Empty component; Start and Update hold no logic, so attaching it to an object changes nothing at
/// runtime.
/// </summary>
public class BGMController : MonoBehaviour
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
