/*
 * Shows child sprites when a FLASHLIGHT_UPDATED notification finds the flashlight off, then fades
 * them out. Startup subscribes and hides every child sprite object, inactive ones included;
 * OnDestroy unsubscribes.
 */
using UnityEngine;

public class ECSilverlightEvent : ECEvent
{
    public bool IsShowed;

    public int Effective = 5;

    protected override void Startup()
    {
        NotificationCenter.Instance.AddObserver(this, OnFlashLightChange, MSG.FLASHLIGHT_UPDATED);

        SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].gameObject.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NotificationCenter.Instance.RemoveObserver(this, MSG.FLASHLIGHT_UPDATED);
    }

    private void OnFlashLightChange(object status)
    {
        // Turning the light on hides the sprites and stops any running fade.
        if (PlayerDatas.Instance.IsFlashLightOn)
        {
            SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].gameObject.SetActive(false);
            }

            iTween.Stop(this.transform.gameObject);
        }
        else
        {
            SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                // The sprites are reset to full alpha so a repeat notification restarts the fade
                // from opaque.
                renderers[i].color = new Color(renderers[i].color.r, renderers[i].color.g, renderers[i].color.b, 1);
                renderers[i].gameObject.SetActive(true);
            }

            this.IsShowed = true;
            iTween.Stop(this.transform.gameObject);
            // iTween calls OnColorChange by name on each update, with alpha running from 1 to 0
            // over Effective seconds (5 by default). Afterwards the sprites stay active but fully
            // transparent.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", this.Effective, "onupdate", "OnColorChange"));
        }
    }

    private void OnColorChange(float a)
    {
        SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = new Color(renderers[i].color.r, renderers[i].color.g, renderers[i].color.b, a);
        }
    }
}
