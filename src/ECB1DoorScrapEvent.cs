using UnityEngine;

public class ECB1DoorScrapEvent : ECScrapEvent
{
    public override bool OnTouch()
    {
		FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_not_looked_photo,4);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_looked_photo,1,true,true);

        return base.OnTouch();
    }
}
