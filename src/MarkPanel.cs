/*
 * Shows collected marks out of the total, with a sound. On hide it promotes hint_02 from First to
 * Normal. Once every mark is collected, it posts MSG_GET_SCRAP, which HUDPanel turns into a scrap
 * panel.
 */
using UnityEngine;

public class MarkPanel : Panel
{
    public tk2dTextMesh CurrentCount;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        CurrentCount.text = PlayerDatas.GetCurrentMarkCount() + "/" + PlayerDatas.GetTotalMarkCount();
        GameManager.Sound.PlaySE(Sounds.se_darkatmosphere);
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();

        if(FlagManager.Instance.GetFlagStatus(ECEventFlags.hint_02) == EventFlagStatus.First)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_02, EventFlagStatus.Normal, true, true);
        }

        if(FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_AIAIKASA) == EventFlagStatus.Initlize 
            && PlayerDatas.GetCurrentMarkCount() == PlayerDatas.GetTotalMarkCount())
        {
                NotificationCenter.Instance.PostNotification("MSG_GET_SCRAP", "LK_SCRAP_AIAIKASA");
                // Setting First makes the Initlize check fail next time, so the scrap is given
                // once.
                FlagManager.Instance.SetFlagStatus(ECEventFlags.LK_SCRAP_AIAIKASA, EventFlagStatus.First, true, true);
        }
    }
}
