/*
 * Floating coin-count popup: a coroutine fades the text in over 0.5 s while the object rises 100
 * units over 1 s, then fades it out from 2 s and destroys it at 3 s.
 */
using UnityEngine;
using System.Collections;

public class CoinCountEffect : MonoBehaviour
{
    public tk2dTextMesh Count;

    void Start()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(1, 1, 1, 0),
            "to", Color.white,
            "onupdate", "OnColorUpdate",
            "time", 0.5));
        iTween.MoveAdd(gameObject, iTween.Hash(
            "y", 100,
            "easetype", iTween.EaseType.easeInOutQuad,
            "time", 1));

        yield return new WaitForSeconds(2);

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.white,
            "to", new Color(1, 1, 1, 0),
            "onupdate", "OnColorUpdate",
            "time", 0.5));

        yield return new WaitForSeconds(1);

        Destroy(gameObject);
    }

    /// <summary>
    /// iTween ValueTo calls this by name each frame with the interpolated color.
    /// </summary>
    void OnColorUpdate(Color color)
    {
        Count.color = color;

    }
}
