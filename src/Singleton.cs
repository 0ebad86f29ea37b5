/*
 * Base for the scene's one-of-a-kind components: Awake publishes the instance as Instance and then
 * runs Initialize, which subclasses extend.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected void Awake()
    {
        Instance = this as T;
        Initialize();
    }

    protected virtual void Initialize()
    {
    }
}
