/*
 * A panel of the user interface. Show activates it and fades its Foreground in (OnPanelShowing
 * before, OnPanelShowed after); Hide fades it out, deactivates it and calls OnPanelHided. The fade
 * tints the tk2d sprites and text meshes under Foreground, and each step reaches the
 * On...ForeColorUpdate methods. The panel shown last among those still active hears the Escape
 * key through OnEscape, which hides it unless overridden.
 */
using System.Collections;
using UnityEngine;

public class Panel : PanelBase
{
    public Transform Foreground;
    public Transform Background;
    public float FadeTime = 0.3f;

    /// <summary>
    /// The running fade, kept so that a later Show or Hide can stop it first.
    /// </summary>
    private Coroutine fading;
    /// <summary>
    /// Shared by all panels and only ever increased: each Show stamps its panel with the next
    /// number, the first being 1.
    /// </summary>
    private static int showCount;
    private int showOrder;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        // Only a fully shown panel reacts; during either fade, Escape is ignored.
        if (Status == PanelStatus.Showed && Input.GetKeyDown(KeyCode.Escape) && IsFront())
        {
            OnEscape();
        }
    }

    private bool IsFront()
    {
        // FindObjectsOfType skips inactive objects, and hidden panels are deactivated, so if A is
        // shown (1), then B (2), then B is hidden, A is front again.
        foreach (Panel panel in FindObjectsOfType<Panel>())
        {
            if (panel.showOrder > showOrder)
            {
                return false;
            }
        }
        return true;
    }

    public virtual void Show()
    {
        // Activated first, because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);
        showOrder = ++showCount;
        Status = PanelStatus.Showing;
        OnPanelShowing();
        Fade(true);
    }

    public virtual void Hide()
    {
        Status = PanelStatus.Hiding;
        Fade(false);
    }

    private void Fade(bool showing)
    {
        // A reversed fade restarts from alpha 0 or 1, not from where the stopped one had reached.
        if (fading != null)
        {
            StopCoroutine(fading);
            fading = null;
        }
        // A panel that is inactive here, as when Hide is called on one already off, finishes at
        // once and still calls its hook.
        if (gameObject.activeInHierarchy)
        {
            fading = StartCoroutine(FadeCoroutine(showing));
        }
        else
        {
            Finish(showing);
        }
    }

    private IEnumerator FadeCoroutine(bool showing)
    {
        for (float t = 0f; t < FadeTime; t += Time.deltaTime)
        {
            // With FadeTime 0.3, at t = 0.075 the alpha is 0.25 when showing and 0.75 when hiding;
            // a FadeTime of 0 skips the loop.
            float alpha = t / FadeTime;
            ForeColorUpdate(showing, new Color(1f, 1f, 1f, showing ? alpha : 1f - alpha));
            yield return null;
        }
        // Cleared before Finish, so a Show or Hide made from its hooks starts a new fade instead
        // of stopping this one.
        fading = null;
        Finish(showing);
    }

    private void Finish(bool showing)
    {
        // The loop stops short of t = FadeTime, so the end alpha is set exactly here.
        ForeColorUpdate(showing, new Color(1f, 1f, 1f, showing ? 1f : 0f));
        if (showing)
        {
            Status = PanelStatus.Showed;
            OnPanelShowed();
        }
        else
        {
            gameObject.SetActive(false);
            Status = PanelStatus.Hided;
            OnPanelHided();
        }
    }

    private void ForeColorUpdate(bool showing, Color color)
    {
        if (showing)
        {
            OnShowForeColorUpdate(color);
        }
        else
        {
            OnHideForeColorUpdate(color);
        }
    }

    /// <summary>
    /// An override that skips base leaves the Foreground untinted.
    /// </summary>
    protected virtual void OnShowForeColorUpdate(Color color)
    {
        Tint(color);
    }

    protected virtual void OnHideForeColorUpdate(Color color)
    {
        Tint(color);
    }

    private void Tint(Color color)
    {
        if (Foreground == null)
        {
            return;
        }
        foreach (tk2dBaseSprite sprite in Foreground.GetComponentsInChildren<tk2dBaseSprite>(true))
        {
            // Only alpha is taken from the colour; each sprite keeps its own red, green and blue,
            // and inactive children are included.
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
        }
        foreach (tk2dTextMesh text in Foreground.GetComponentsInChildren<tk2dTextMesh>(true))
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, color.a);
        }
    }

    protected virtual void OnPanelShowing()
    {
    }

    protected virtual void OnPanelShowed()
    {
    }

    protected virtual void OnPanelHided()
    {
    }

    protected virtual void OnEscape()
    {
        Hide();
    }
}
