/*
 * On touch, stores the source object's name without "(Clone)" and plays the optional sound. Inside
 * the fade it loads "well" while the photo scrap flag is Initlize and "well2" otherwise, always
 * returning true.
 */
using System;

public class ECGotoWellEvent : ECGotoEvent
{
	public override bool OnTouch()
	{
		if (this.SourceObject != null)
		{
			this.Source = this.SourceObject.name.Replace("(Clone)", string.Empty);
		}
		if (this.Sound != null)
		{
			GameManager.Sound.PlaySE(this.Sound.name);
		}
		Singleton<GUIGroup>.Instance.Fade(delegate
		{
			int flagStatus = FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_ONOPHOTO);
			if (flagStatus == EventFlagStatus.Initlize)
			{
				GameController.Instance.LoadScene("well", this.Source);
			}
			else
			{
				GameController.Instance.LoadScene("well2", this.Source);
			}
		});
		return true;
	}
}
