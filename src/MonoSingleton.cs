/*
 * Offers a shared static GameObject slot and Singleton<T>, which builds one T with its
 * parameterless constructor on the first read of Instance.
 */
using UnityEngine;

public class MonoSingletonObject
{
    public static GameObject go;
}
public class Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
