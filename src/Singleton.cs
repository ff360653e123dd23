using UnityEngine;

/// <summary>
/// One instance per type, made on first use on its own GameObject and kept across scenes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject owner = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(owner);
                instance = owner.AddComponent<T>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Makes the instance ahead of its first use.
    /// </summary>
    public static void Instantiate()
    {
        T made = Instance;
    }
}
