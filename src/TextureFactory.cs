/*
 * Writes textures as PNG files under persistentDataPath and loads images from URLs, a local file
 * or base64 text. URL loads run as coroutines on GameManager.Instance.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public static class TextureFactory
{
    public static void SaveTexture(string fileName, Texture2D texture)
    {
        byte[] textureData = texture.EncodeToPNG();
        // FileMode.Create overwrites a file of the same name, and EncodeToPNG needs a texture with
        // readable pixels.
        using (FileStream fs = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create))
        {
            using (BinaryWriter binWriter = new BinaryWriter(fs))
            {
                binWriter.Write(textureData);
            }
        }
    }

    public static void LoadTexture(string url, Action<Texture2D> callback)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url, callback));
    }

    static IEnumerator LoadTextureCoroutine(string url, Action<Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        // The callback runs only on success; on error it is never called and the request is just
        // disposed.
        if (www.error == null)
        {
            callback(www.texture);
        }
        www.Dispose();
        www = null;
    }

    public static void LoadTexture(string url, Renderer renderer, TextureFormat format)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url, renderer, format));
    }

    static IEnumerator LoadTextureCoroutine(string url, Renderer renderer, TextureFormat format)
    {
        // A 4x4 placeholder in the requested format gives LoadImageIntoTexture a Texture2D to
        // fill. The loop downloads again after each request finishes, reusing that texture.
        renderer.material.mainTexture = new Texture2D(4, 4, format, false);
        while (true)
        {
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture((Texture2D)renderer.material.mainTexture);
            www.Dispose();
        }
    }

    /// <summary>
    /// Convert.FromBase64String throws FormatException on invalid text. LoadImage resizes the 1x1
    /// RGB24 texture to the decoded image.
    /// </summary>
    public static Texture LoadTexture(string base64)
    {
        // Get texture byte array.
        var bytes = System.Convert.FromBase64String(base64);
        // Init texture.
        var texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        // Load image.
        texture.LoadImage(bytes);
        return texture;
    }

    private static void LoadLocalTexture(string fileName, Action<Texture2D> callback)
    {
        // Points a file URL at the folder SaveTexture writes to, so a saved image can be read back
        // through the callback loader.
        string url = "file://" + Path.Combine(Application.persistentDataPath, fileName);
        LoadTexture(url, callback);
    }
}
