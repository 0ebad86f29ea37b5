/*
 * A touch event that, while its flag is First, fades a hidden sprite in over 2 s, holds it, and
 * fades it out. It then sets the calendar flag to First and this event's flag to Normal.
 */
using UnityEngine;
using System.Collections;

public class ECClass33FlowerEvent : ECTouchEvent {

	public SpriteRenderer Misa;
	public bool Executing = false;

	/// <summary>
	/// The sprite is hidden with zero alpha, so the first ColorTo fades it in from fully
	/// transparent.
	/// </summary>
	public override void Initialize ()
	{
		base.Initialize ();
		Misa.gameObject.SetActive(false);
		Misa.color = new Color(1,1,1,0);
	}

	public override bool OnTouch ()
	{
		if(!Executing && FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First)
		{
			if(Sound != null)
			{
				GameManager.Sound.PlaySE(Sound.name);
			}

			// Executing is set at the top of the coroutine, which runs up to its first yield
			// inside StartCoroutine, so it is already true when this returns.
			StartCoroutine(StartEvent());
			return true;
		}
		return false;
	}

	private IEnumerator StartEvent()
	{
		Executing = true;
		GameManager.Sound.PlaySE(Sounds.se_ghost_appearance);
		Misa.gameObject.SetActive(true);
		Misa.ColorTo(Color.white, 2.0f);

		yield return new WaitForSeconds(4.0f);
		Misa.ColorTo(new Color(1,1,1,0), 2.0f);
		yield return new WaitForSeconds(2.0f);
		Misa.gameObject.SetActive(false);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.class2f33r_calender, EventFlagStatus.First);
		// Moving the flag to Normal makes later touches fail the First check.
		FlagManager.Instance.SetFlagStatus(Flag,EventFlagStatus.Normal, true, true);
		GameController.Instance.UnLock();
		yield break;
	}
}
