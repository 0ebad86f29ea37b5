public class ECEntranceDetailEventData : ECDetailEventData
{
	public override void Initialize()
	{
	}

	public override void Terminate()
	{
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2103_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2104_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2105_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2113_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2114_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2115_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3307_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3308_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3309_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3317_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3318_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3319_close, 1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2103_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2104_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2105_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2113_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2114_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2115_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3307_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3308_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3309_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3317_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3318_open, 0);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3319_open, 0, true, true);
	}
}
