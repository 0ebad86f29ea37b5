/*
 * Extension methods the scripts share: emptying a transform, setting one coordinate, layers,
 * clamping, colour changes over time, the text cipher of the web requests, and dictionary lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ObjectExtends
{
    private static readonly byte[] CipherKey = Encoding.UTF8.GetBytes("Evlevio");

    /// <summary>
    /// Destroys every child of the transform.
    /// </summary>
    public static void Clear(this Transform transform)
    {
        // Destroy only takes effect at the end of the frame, so the loop still walks every child,
        // and the transform keeps reporting them until then.
        foreach (Transform child in transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Position is a Vector3 copy, so each setter reads the whole vector, replaces one axis and
    /// assigns it back; SetX works in world space, the others in local space.
    /// </summary>
    public static void SetX(this Transform transform, float x)
    {
        Vector3 p = transform.position;
        transform.position = new Vector3(x, p.y, p.z);
    }

    public static void SetLocalX(this Transform transform, float x)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(x, p.y, p.z);
    }

    public static void SetLocalY(this Transform transform, float y)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, y, p.z);
    }

    public static void SetLocalZ(this Transform transform, float z)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, z);
    }

    public static void SetLayer(this GameObject gameObject, int layer, bool recursive = false)
    {
        gameObject.layer = layer;
        // With recursive set, each child calls back with true, so the whole subtree takes the
        // layer; otherwise only this object changes.
        if (recursive)
        {
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayer(layer, true);
            }
        }
    }

    // Between two corners in any order: the callers pass a top-left and a bottom-right.
    public static Vector2 Clamp(this Vector2 value, Vector2 min, Vector2 max)
    {
        // For min (0, 10) and max (5, 0), value (7, 12) gives x clamped to [0, 5] = 5 and y
        // clamped to [0, 10] = 10.
        return new Vector2(Mathf.Clamp(value.x, Mathf.Min(min.x, max.x), Mathf.Max(min.x, max.x)), Mathf.Clamp(value.y, Mathf.Min(min.y, max.y), Mathf.Max(min.y, max.y)));
    }

    public static void ColorTo(this SpriteRenderer renderer, Color color, float time)
    {
        Color from = renderer.color;
        // The start colour is taken now, and the null check skips a renderer destroyed mid-tween;
        // a second call does not stop the first, so both write each frame.
        Tween(time, t => { if (renderer != null) renderer.color = Color.Lerp(from, color, t); });
    }

    public static void ColorTo(this tk2dBaseSprite sprite, Color color, float time)
    {
        Color from = sprite.color;
        Tween(time, t => { if (sprite != null) sprite.color = Color.Lerp(from, color, t); });
    }

    public static void ColorTo(this MeshRenderer renderer, string property, Color color, float time)
    {
        // Reading material gives this renderer its own material instance, so the change does not
        // reach other renderers sharing the asset.
        Color from = renderer.material.GetColor(property);
        Tween(time, t => { if (renderer != null) renderer.SetColor(property, Color.Lerp(from, color, t)); });
    }

    public static void SetColor(this MeshRenderer renderer, string property, Color color)
    {
        renderer.material.SetColor(property, color);
    }

    private static void Tween(float time, Action<float> apply)
    {
        // The coroutine runs on the GameManager, so its Instance must already be set, and the
        // tween stops if that object is deactivated or destroyed.
        Singleton<GameManager>.Instance.StartCoroutine(TweenCoroutine(time, apply));
    }

    private static IEnumerator TweenCoroutine(float time, Action<float> apply)
    {
        // For time 1 and frames of 0.25 s, apply gets 0, 0.25, 0.5 and 0.75, then 1 after the
        // loop; with time 0 or less the loop is skipped and the end colour is set at once.
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            apply(t / time);
            yield return null;
        }
        apply(1f);
    }

    /// <summary>
    /// The text XORed with the key, as Base64; Decrypt undoes it.
    /// </summary>
    public static string Encrypt(string value)
    {
        return Convert.ToBase64String(Cipher(Encoding.UTF8.GetBytes(value)));
    }

    public static string Decrypt(this string value)
    {
        // Trim drops surrounding whitespace such as a trailing newline; text that is not Base64
        // throws a FormatException.
        return Encoding.UTF8.GetString(Cipher(Convert.FromBase64String(value.Trim())));
    }

    private static byte[] Cipher(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            // The array is changed in place and returned; XORing twice with the same key gives the
            // bytes back, so one method serves both ways, and the key repeats over longer text.
            data[i] ^= CipherKey[i % CipherKey.Length];
        }
        return data;
    }

    /// <summary>
    /// The value under the key, or null when there is none.
    /// </summary>
    public static string GetValue(this Dictionary<string, string> dictionary, string key)
    {
        string value;
        // A null key throws, as Dictionary does; a key stored with a null value also gives null.
        return dictionary.TryGetValue(key, out value) ? value : null;
    }
}
