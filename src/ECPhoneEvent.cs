/*
 * Accumulates frame time and, once it passes CallTime, offers a phone call through ShowPhonePanel.
 * The call is withheld while any lock is set, a dialog is open, the HUD is hidden or entrance_ohno
 * is not Hidden.
 */
using UnityEngine;

public class ECPhoneEvent : ECEvent {

    public float CallTime = 600f; //10분마다.
    public float CurrentTime;

    protected override void Startup()
    {
		Initialize ();
    }

	protected override void FrameUpdate()
	{
		CurrentTime += Time.deltaTime;

		if (CurrentTime > CallTime) {
			// The counter resets before the checks, so a blocked call waits a full CallTime again
			// with CallTime unchanged.
			CurrentTime = 0;

			if (
                GameController.Instance.IsLock ||
                GameController.Instance.IsLockEvent ||
                GameController.Instance.IsLockUI ||
                Singleton<GUIGroup>.Instance.DialogParent.childCount > 0 ||
                Singleton<GUIGroup>.Instance.HUD.gameObject.activeInHierarchy == false ||
                FlagManager.Instance.GetFlagStatus(ECEventFlags.entrance_ohno) != EventFlagStatus.Hidden)
				return;
				
			// The integer Range makes the next interval 600 to 1199 seconds.
			CallTime = Random.Range(600,1200);
			Singleton<GUIGroup>.Instance.ShowPhonePanel (this);
		}
	}

}
