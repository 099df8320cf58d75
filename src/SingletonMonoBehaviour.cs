using UnityEngine;

/// <summary>
/// Instance is the live instance of T: found once and cached, found again once the cached one is
/// destroyed (each stage spawns a new Player).
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
