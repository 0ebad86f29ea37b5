// Stand-in for the Unity engine: WWW and WWWForm, fetching over real HTTP (file:// from disk); response header names are upper-cased as Unity gives them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task task;
        private byte[] body = new byte[0];
        private string failure;
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            task = Fetch(url, form);
        }

        private async Task Fetch(string address, WWWForm form)
        {
            try
            {
                if (address.StartsWith("file://"))
                {
                    body = System.IO.File.ReadAllBytes(new Uri(address).LocalPath);
                    return;
                }
                using (HttpResponseMessage response = form == null
                    ? await client.GetAsync(address).ConfigureAwait(false)
                    : await client.PostAsync(address, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
                {
                    lock (headers)
                    {
                        foreach (var header in response.Headers)
                            headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                        foreach (var header in response.Content.Headers)
                            headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                        if (response.Headers.Date.HasValue)
                            headers["DATE"] = response.Headers.Date.Value.ToString("r");
                    }
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? body : new byte[0]; }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                lock (headers)
                    return isDone ? new Dictionary<string, string>(headers) : new Dictionary<string, string>();
            }
        }

        public Texture2D texture
        {
            get
            {
                var texture = new Texture2D(2, 2);
                LoadImageIntoTexture(texture);
                return texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            texture.LoadImage(bytes);
        }

        public void Dispose()
        {
        }
    }
}
