/*
 * Prints a line into its text mesh a character at a time, Delay seconds apart. Text is the whole
 * line being shown.
 */
using System.Collections;
using UnityEngine;

public class Typewriter : MonoBehaviour
{
    public tk2dTextMesh SpriteText;
    public float Delay = 0.05f;

    public string Text { get; set; }

    private Coroutine printing;

    public void StartPrint(string text, float delay)
    {
        Text = text;
        if (printing != null)
        {
            StopCoroutine(printing);
        }
        printing = StartCoroutine(PrintCoroutine(text, delay));
    }

    private IEnumerator PrintCoroutine(string text, float delay)
    {
        SpriteText.text = string.Empty;
        yield return new WaitForSeconds(delay);
        for (int i = 1; i <= text.Length; i++)
        {
            SpriteText.text = text.Substring(0, i);
            yield return new WaitForSeconds(Delay);
        }
        printing = null;
    }
}
