/*
 * Moves the player along the navigation data for the current scene. It takes the first entry whose
 * Source matches, or simply the first entry when Source is empty. It then saves that entry's
 * position and direction and goes to the entry's target scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class ECNavigationGotoEvent : ECTouchEvent
{
	public string Name;
	public float TextDelay;
	public string[] TextKeys;
	public float Delay;
    public bool Chapter;
	public bool IsScene;
	public bool IsQuick;
	public string Source;
	
    public override bool OnTouch()
	{
		base.OnTouch ();

		List<NavigationData> navigations = MasterDatas.Navigations[Singleton<Navigation>.Instance.CurrentScene];
		foreach (NavigationData navigation in navigations) {
			if (string.IsNullOrEmpty (Source) || navigation.Source == Source) {
				if (Sound != null) {
					GameManager.Sound.PlaySE (Sound.name.ToString ());
				}

				// The position and direction are stored both on Navigation and in persistence
				// before the scene change starts.
				Singleton<Navigation>.Instance.CurrentX = navigation.X;
				Singleton<Navigation>.Instance.CurrentY = navigation.Y;
				Singleton<Navigation>.Instance.CurrentDirection = navigation.Direction;

				Persistence.SetValue (SaveKeys.CurrentX, Singleton<Navigation>.Instance.CurrentX);
				Persistence.SetValue (SaveKeys.CurrentY, Singleton<Navigation>.Instance.CurrentY);
				Persistence.SetValue (SaveKeys.CurrentDirection, Singleton<Navigation>.Instance.CurrentDirection);
				Persistence.Save ();

				GameController.Instance.GoToScene (navigation.To, string.Empty);

				return true;
			}
		}

		// No matching entry leaves the scene and the saved position unchanged.
		return false;
	}
}
