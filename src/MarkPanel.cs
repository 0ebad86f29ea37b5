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

        if(FlagManager.Instance.GetFlagStatus(ECEventFlags.hint_02) == 1)
        {
            FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_02, 2, true, true);
        }

        if(FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_AIAIKASA) == 0 
            && PlayerDatas.GetCurrentMarkCount() == PlayerDatas.GetTotalMarkCount())
        {
                NotificationCenter.Instance.PostNotification("MSG_GET_SCRAP", "LK_SCRAP_AIAIKASA");
                FlagManager.Instance.SetFlagStatus(ECEventFlags.LK_SCRAP_AIAIKASA, 1, true, true);
        }
    }
}
