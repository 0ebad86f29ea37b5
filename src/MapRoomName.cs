/*
 * Shows the first child only when the current scene's name or Navigation's current source begins
 * with this object's name, and keeps it hidden otherwise; an object with no children is left
 * untouched.
 */
using UnityEngine;

public class MapRoomName : MonoBehaviour
{
    public void OnShowed()
    {
        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            return;
        }
        if(GameController.Instance != null && GameController.Instance.CurrentScene != null)
        {
            if(GameController.Instance.CurrentScene.name.StartsWith(name))
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            else if(Navigation.Instance.CurrentSource.StartsWith(name))
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
