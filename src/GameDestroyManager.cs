/*
 * Keeps a single persistent instance. The first Awake stores itself and survives scene loads,
 * later copies are destroyed, and Instance returns the stored object, or null before any has
 * woken.
 */
using UnityEngine;

public class GameDestroyManager : MonoBehaviour
{
    private static GameDestroyManager instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    public static GameDestroyManager Instance
    {
        get
        {
            if (null == instance)
            {
                return null;
            }
            return instance;
        }
    }
}
