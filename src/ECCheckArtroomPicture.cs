/*
 * Plays a one-time scene once this event's flag is First and all four artroom picture flags are
 * Hidden. The camera pans, and a sprite fades in, holds and fades out. Then the diary flag is set
 * to First and this event's flag is hidden.
 */
using UnityEngine;
using System.Collections;

public class ECCheckArtroomPicture : ECEvent {

	public SpriteRenderer Sprite;
	public bool Excuting;

	public override void Initialize ()
	{
		base.Initialize ();
		Sprite.gameObject.SetActive(false);
		// Passing an empty name rechecks the conditions at once, so flags that already match at
		// startup trigger the scene without waiting for a change.
		OnFlagChanged(string.Empty);
	}
    
    public override void OnFlagChanged(object flagName)
    {
        base.OnFlagChanged (flagName);

		if(Initialized &&
			FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First &&
			FlagManager.Instance.GetFlagStatus(ECEventFlags.artroom_picture_red) == EventFlagStatus.Hidden &&
			FlagManager.Instance.GetFlagStatus(ECEventFlags.artroom_picture_yellow) == EventFlagStatus.Hidden &&
			FlagManager.Instance.GetFlagStatus(ECEventFlags.artroom_picture_blue) == EventFlagStatus.Hidden &&
			FlagManager.Instance.GetFlagStatus(ECEventFlags.artroom_picture_white) == EventFlagStatus.Hidden &&
			!Excuting)
		{
			// Excuting is set before the coroutine starts and is never reset, so later flag
			// changes can't start the scene a second time.
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
    }

	IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		GameManager.Sound.PlaySE(Sounds.se_ghost_appearance);
		
		iTween.MoveTo(GameController.Instance.CurrentScene.SceneCamera.gameObject, 
			iTween.Hash(
				"position",new Vector3(-115,-100,GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.z),
				"time",1,
				"islocal",true));
		
		yield return new WaitForSeconds(1);
		Sprite.color = new Color(1,1,1,0);
		Sprite.gameObject.SetActive(true);
		Sprite.ColorTo(new Color(1,1,1,1),2);
		
		yield return new WaitForSeconds(5);
		Sprite.ColorTo(new Color(1,1,1,0),2);
		
		yield return new WaitForSeconds(3);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.artroom_naomidiary,EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(Flag,EventFlagStatus.Hidden,true,true);
		
		GameController.Instance.UnLock();
	}
}
