/*
 * The mark over a mine of the path puzzle: hidden until Show; Punch shows it with a shake when the
 * path steps on its mine.
 */
using UnityEngine;

public class ErrorIcon : MonoBehaviour
{
    public GameObject Icon;

    public void Show()
    {
        Icon.SetActive(true);
    }

    public void Punch()
    {
        Show();
        iTween.ShakeScale(Icon, iTween.Hash("amount", Vector3.one * 0.5f, "time", 0.5f));
    }
}
