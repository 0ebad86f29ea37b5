/*
 * Reaches the sound and the display from anywhere, and loads Resources prefabs as live objects:
 * Load<T> instantiates the prefab at the path and returns its T.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public SoundManager SoundManager;
    public DisplayManager DisplayManager;

    public static SoundManager Sound
    {
        get { return Instance.SoundManager; }
    }

    public static DisplayManager Display
    {
        get { return Instance.DisplayManager; }
    }

    public static T Load<T>(string path) where T : Component
    {
        var go = (GameObject)Instantiate(Resources.Load(path));
        return go.GetComponent<T>();
    }
}
