/*
 * Gives each T one static Instance. Awake records the object; if Awake has not run yet, the getter
 * finds the object with FindObjectOfType.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
