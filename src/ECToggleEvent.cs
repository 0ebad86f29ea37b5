/*
 * When the current item matches NeedItem, a tap sets every flag in Normals to Hidden and every
 * flag in Selects to Normal. With Normals {"A"} and Selects {"B"}, A becomes Hidden and B becomes
 * Normal.
 */
using UnityEngine;

public class ECToggleEvent : ECTouchEvent
{
    public string[] Normals;

    public string[] Selects;

    public override void OnFlagChanged(object flagName)
    {
        int status = FlagManager.Instance.GetFlagStatus(this.Flag);
        // The object stays visible unless its flag is at Initlize or Hidden.
        if (status == EventFlagStatus.Initlize || status == EventFlagStatus.Hidden)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }

    public override bool OnTouch()
    {
        // Unlike ECTouchEvent, neither this event's own flag status nor a touch count is checked.
        if ((this.NeedItem != string.Empty) && (Singleton<ItemManager>.Instance.CurrentItem != this.NeedItem))
        {
            return false;
        }

        // The needed item is consumed before any flag changes.
        if (this.OverItem)
        {
            Singleton<ItemManager>.Instance.Remove(this.NeedItem);
        }

        if (this.Sound != null)
        {
            GameManager.Sound.PlaySE(this.Sound.name);
        }

        for (int i = 0; i < this.Normals.Length; i++)
        {
            FlagManager.Instance.SetFlagStatus(this.Normals[i], EventFlagStatus.Hidden, true);
        }

        for (int i = 0; i < this.Selects.Length; i++)
        {
            FlagManager.Instance.SetFlagStatus(this.Selects[i], EventFlagStatus.Normal, true);
        }

        return true;
    }
}
