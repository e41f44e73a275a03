using UnityEngine;

/// <summary>
/// One live T: the one in the scene, else a new object of that name under MonoSingletonObject.go
/// (kept across scene loads). Never null.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    if (MonoSingletonObject.go == null)
                    {
                        MonoSingletonObject.go = new GameObject("MonoSingletonObject");
                        DontDestroyOnLoad(MonoSingletonObject.go);
                    }
                    var go = new GameObject(typeof(T).Name);
                    go.transform.SetParent(MonoSingletonObject.go.transform);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
