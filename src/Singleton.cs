using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    // Looked up each time, so it is always the current scene's T.
    public static T Instance
    {
        get
        {
            return FindObjectOfType<T>();
        }
    }
}
