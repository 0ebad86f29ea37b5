using UnityEngine;
using System.Collections;

public class ECCheckArtroomScrap : ECEvent {

	public bool Excuting;

	protected override void FrameUpdate ()
	{
		if(!Excuting &&
			FlagManager.Instance.GetFlagStatus(Flag) == 1 &&
			!Singleton<GUIGroup>.Instance.IsSubShowed)
		{
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
	}
	
	
	IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_ARTROOM_NAOMI_1.ToString());
		
		yield return new WaitForSeconds(3);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.baby_sound,1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_blood_door,1);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_blood_toilet,1,true);
		
		yield return new WaitForSeconds(2);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_ARTROOM_NAOMI_2.ToString());
		
		yield return new WaitForSeconds(3);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_10,2);
		FlagManager.Instance.SetFlagStatus(Flag,4,true,true);
		GameController.Instance.UnLock();
	}
}
