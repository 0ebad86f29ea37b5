/*
 * Touching swaps the door photo flags, hiding "not looked" and setting "looked" to First, before
 * base handling.
 */
using UnityEngine;

public class ECB1DoorScrapEvent : ECScrapEvent
{
    public override bool OnTouch()
    {
		FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_not_looked_photo,EventFlagStatus.Hidden);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_looked_photo,EventFlagStatus.First,true,true);

        return base.OnTouch();
    }
}
