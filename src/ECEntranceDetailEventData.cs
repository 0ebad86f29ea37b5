/// <summary>
/// On termination, resets twelve entrance boxes: each close flag goes back to First and each open
/// flag to Initlize. Initialize does nothing.
/// </summary>
public class ECEntranceDetailEventData : ECDetailEventData
{
	public override void Initialize()
	{
	}

	public override void Terminate()
	{
		// All twelve close flags are set first.
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2103_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2104_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2105_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2113_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2114_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2115_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3307_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3308_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3309_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3317_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3318_close, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3319_close, EventFlagStatus.First);
		// Then the twelve matching open flags are reset to Initlize.
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2103_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2104_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2105_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2113_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2114_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_2115_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3307_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3308_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3309_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3317_open, EventFlagStatus.Initlize);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3318_open, EventFlagStatus.Initlize);
		// Only this final call passes the two extra true arguments, so their effect in FlagManager
		// happens once, after the other twenty-three flags are set.
		FlagManager.Instance.SetFlagStatus(ECEventFlags.entrance_box_3319_open, EventFlagStatus.Initlize, true, true);
	}
}
