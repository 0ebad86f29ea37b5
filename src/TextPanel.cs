/*
 * Shows localized dialogue lines on a panel that listens for "MSG_TEXT_EVENT" notifications.
 * Receive sends a comma-separated payload to a locked, timed sequence and a single key straight to
 * Show. Show parses optional portrait, typewriter and sound markers, sizes the backing, and starts
 * the fade-in tweens. The text fade-in's completion schedules a matching fade-out, and that
 * fade-out's completion hides everything and clears Typewriter.Text. Stop cancels every tween on
 * this object and resets the panel to hidden, so each new line begins from a clean state.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class TextPanel : Panel
{
    public Typewriter Text;
    public tk2dSlicedSprite Back;
    public tk2dBaseSprite Face;
    public string[] Faces;
    public bool IsShowFace;
    public Transform Left;
    public Transform Right;

    /// <summary>
    /// Escape input has no effect on this panel.
    /// </summary>
    protected override void OnEscape()
    {
    }

    protected override void Start()
    {
        base.Start();
        // The panel starts hidden and fully transparent, with no tweens pending.
        Stop();

        NotificationCenter.Instance.AddObserver(this, Receive, "MSG_TEXT_EVENT");
    }

    void OnDestroy()
    {
        // Unsubscribing here keeps the notification center from calling Receive on a destroyed
        // object.
        NotificationCenter.Instance.RemoveObserver(this, "MSG_TEXT_EVENT");
    }

    public void Stop()
    {
        // Cancels fades left from a previous line; otherwise an old fade-out's OnHideCompleted
        // could hide the new line.
        iTween.Stop(gameObject);
        Text.gameObject.SetActive(false);
        Back.gameObject.SetActive(false);
        Face.gameObject.SetActive(false);
        Text.SpriteText.color = new Color(1f, 1f, 1f, 0f);
        Back.color = new Color(1f, 1f, 1f, 0f);
        Face.color = new Color(1f, 1f, 1f, 0f);
        Text.SpriteText.text = string.Empty;
    }

    public void Receive(object key)
    {
        // A payload such as "A,B,C" becomes a timed sequence, while a payload with no comma goes
        // straight to Show.
        var keys = key.ToString().Split(',');
        if (keys.Length > 1)
        {
            StartCoroutine(ShowCoroutine(keys));
        }
        else
        {
            Show(key.ToString());
        }
    }

    IEnumerator ShowCoroutine(string[] keys)
    {
        // The game stays locked for the whole sequence at 4 seconds per key, so three keys lock it
        // for 12 seconds before UnLock.
        GameController.Instance.Lock();
        for (int i = 0; i < keys.Length; i++)
        {
            Show(keys[i]);
            yield return new WaitForSeconds(4f);
        }
        GameController.Instance.UnLock();
    }

    public void Show(Strings key)
    {
        Show(key.ToString());
    }

    public void Show(string textkey)
    {
        // This resets on every call, and only a "@#" prefix with an index other than "-" turns the
        // portrait on.
        IsShowFace = false;

        if (!string.IsNullOrEmpty(textkey))
        {
            var text = Localize.Format(textkey);
            
            // The prefix is "@#", then one index character ("-" for no portrait), then one side
            // character ("r" for Right, anything else for Left). For example, "@#2rHello" shows
            // Faces[2] on the right with the text "Hello". A non-digit index throws in
            // Convert.ToInt32, and so does an index past the end of Faces.
            if (text.StartsWith("@#"))
            {
                IsShowFace = true;

                var index = text.Substring(2, 1);
                if (index == "-")
                {
                    IsShowFace = false;
                }
                else
                {
                    var i = Convert.ToInt32(index);
                    Face.SetSprite(Faces[i]);
                    var lr = text.Substring(3, 1);
                    if (lr == "r")
                    {
                        Face.transform.SetParent(Right);
                    }
                    else
                    {
                        Face.transform.SetParent(Left);
                    }
                    Face.transform.transform.localPosition = Vector3.zero;
                }
                // All four prefix characters are removed, including in the "-" case.
                text = text.Substring(4);
            }
            else
            {
                // With no prefix the sprite resets to the first portrait, but IsShowFace stays
                // false, so the portrait stays hidden.
                Face.SetSprite(Faces[0]);
            }

            var is_time = false;
            // A "$$" prefix selects the typewriter path, which skips the sound-marker handling.
            if (text.StartsWith("$$"))
            {
                text = text.Substring(2);
                is_time = true;
            }

            // Showing the line already held in Text.Text does nothing. OnHideCompleted clears that
            // field, so the same line can show again once it has faded out.
            if (Text.Text != text)
            {
                Stop();
                Text.gameObject.SetActive(true);
                Back.gameObject.SetActive(true);
                if (IsShowFace)
                {
                    Face.gameObject.SetActive(true);
                }

                if (is_time)
                {
                    Text.StartPrint(text, 0.5f);
                }
                else
                {
                    // The match is greedy, from the first "$[" to the last "]$". For example,
                    // "Hi$[door]$" plays "door" and displays "Hi".
                    var match = Regex.Match(text, @"\$\[.*\]\$");
                    if (match.Success)
                    {
                        var se = match.Value.Replace("$[", string.Empty).Replace("]$", string.Empty);
                        GameManager.Sound.PlaySE(se);
                        Text.SpriteText.text = text.Replace(match.Value, string.Empty);
                    }
                    else
                    {
                        Text.SpriteText.text = text;
                    }
                    // Text.Text keeps the marker, so the hold time computed from its length counts
                    // the marker characters too.
                    Text.Text = text;
                }

                // The backing is 60 high for one line and 50 per line otherwise. For example, 3
                // lines give 150, and the portrait is raised to 50*3-60 = 90.
                var length = text.Split('\n').Length;
                Back.dimensions = new Vector2(800, length == 1 ? 60 : 50 * length);
                if (IsShowFace)
                {
                    Face.transform.SetLocalY(length == 1 ? 0 : 50 * length - 60);
                }

                // Only the text tween has an oncomplete, so it alone triggers the hold and the
                // fade-out. The text fades to alpha 0.8, the black backing to 0.6 and the portrait
                // to 1, all over 0.5 s.
                iTween.ValueTo(gameObject,
                    iTween.Hash("from", new Color(1f, 1f, 1f, 0f),
                        "to", new Color(1f, 1f, 1f, 0.8f),
                        "time", 0.5,
                        "easetype", iTween.EaseType.linear,
                        "onupdate", "OnColorUpdate",
                        "oncomplete", "OnShowCompleted"));
                iTween.ValueTo(gameObject,
                    iTween.Hash("from", new Color(0f, 0f, 0f, 0f),
                        "to", new Color(0f, 0f, 0f, 0.6f),
                        "time", 0.5,
                        "easetype", iTween.EaseType.linear,
                        "onupdate", "OnBackColorUpdate"));
                if (IsShowFace)
                {
                    iTween.ValueTo(gameObject,
                        iTween.Hash("from", new Color(1f, 1f, 1f, 0f),
                            "to", new Color(1f, 1f, 1f, 1f),
                            "time", 0.5,
                            "easetype", iTween.EaseType.linear,
                            "onupdate", "OnFaceColorUpdate"));
                }
            }
        }
    }

    void OnColorUpdate(Color a)
    {
        Text.SpriteText.color = a;
    }

    void OnBackColorUpdate(Color a)
    {
        Back.color = a;
    }

    void OnFaceColorUpdate(Color a)
    {
        Face.color = a;
    }

    void OnShowCompleted()
    {
        // The hold grows with text length: 20 characters at a Text.Delay of 0.05 wait 20*0.05+2.5
        // = 3.5 s. Each fade-out starts from the alpha its fade-in reached.
        var delay = Text.Text.Length * Text.Delay + 2.5f;
        iTween.ValueTo(gameObject,
                iTween.Hash("delay", delay,
                    "from", new Color(1f, 1f, 1f, 0.8f),
                    "to", new Color(1f, 1f, 1f, 0f),
                    "time", 0.5,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", "OnColorUpdate",
                    "oncomplete", "OnHideCompleted"));
        iTween.ValueTo(gameObject,
            iTween.Hash("delay", delay,
                "from", new Color(0f, 0f, 0f, 0.6f),
                "to", new Color(0f, 0f, 0f, 0f),
                "time", 0.5,
                "easetype", iTween.EaseType.linear,
                "onupdate", "OnBackColorUpdate"));
        if (IsShowFace)
        {
            iTween.ValueTo(gameObject,
                iTween.Hash("delay", delay,
                    "from", new Color(1f, 1f, 1f, 1f),
                    "to", new Color(1f, 1f, 1f, 0f),
                    "time", 0.5,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", "OnFaceColorUpdate"));
        }
    }

    void OnHideCompleted()
    {
        // Clearing Text.Text lets the next Show of the same line pass the equality check.
        Text.Text = string.Empty;
        Text.gameObject.SetActive(false);
        Back.gameObject.SetActive(false);
        Face.gameObject.SetActive(false);
    }
}
