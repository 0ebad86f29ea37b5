// The first scene as the Unity scene would hold it, built in code: the host's data, with only the fields the game's code reads.
using UnityEngine;

public static class FirstScene
{
    public static GameObject Build()
    {
        var uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        uiCamera.orthographicSize = 640f;
        uiCamera.transform.position = new Vector3(0f, 0f, -1000f);
        return uiCamera.gameObject;
    }
}
