/*
 * Touch event that either opens a detail view or changes scene. A set DetailEventData takes
 * priority and is posted as MSG_DETAIL_EVENT. Otherwise the scene called Name loads after a GUI
 * fade, or immediately when IsQuick is set, with Source passed along.
 */
using UnityEngine;

public class ECGotoEvent : ECTouchEvent
{
	public string Name;
	public float TextDelay;
	public string[] TextKeys;
	public float Delay;
    public bool Chapter;
    public ECDetailEventData DetailEventData;
	public bool IsQuick;
	public string Source;
	public GameObject SourceObject;

	public override bool OnTouch()
	{
		base.OnTouch ();

		if (SourceObject != null) {
			// Unity adds "(Clone)" to instantiated copies, so it is stripped to leave the prefab's
			// name.
			Source = SourceObject.name.Replace("(Clone)", string.Empty);
		}

        if(DetailEventData != null)
        {
			if(Sound != null)
			{
				GameManager.Sound.PlaySE(Sound.name);
			}

            NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", DetailEventData);
        }
        else
        {
			if(Sound != null)
			{
				GameManager.Sound.PlaySE(Sound.name);
			}

			if (!IsQuick)
			{
				Singleton<GUIGroup>.Instance.Fade(() => GameController.Instance.LoadScene(this.Name, Source));
			}
			else
			{
				GameController.Instance.GoToSceneQuick(this.Name, Source);
			}
        }
		
        return true;
	}
}
