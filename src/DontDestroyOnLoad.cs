/*
 * Keeps the first instance's GameObject alive across scene loads. Any later copy, such as one in a
 * reloaded scene, destroys itself immediately in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private static DontDestroyOnLoad Instance;

    private void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
