/*
 * Graffiti that fades only when touched while NeedItem is held. Its alpha is saved per flag,
 * restored in Startup and lowered by Decay on each matching touch. At zero or below, the flag goes
 * to status 4, which ECEvent hides. A touch with any other item only shows Text.
 */
using System;
using UnityEngine;

public class ECGraffitiEvent : ECTouchEvent
{
	public float Alpha;
	public float Decay;
	public string Text;

	protected override void Startup()
	{
		base.Startup();

		// Defaults to fully opaque when no alpha has been saved.
		Alpha = Persistence.GetValue<float>(Persistence.ConvertKey(Flag + "_Alpha"), 1f);
		foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, Alpha);            
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		
		// The custom touch effect plays only while NeedItem is held, and the returned bool reports
		// whether it did.
		ShowCustomizeTouchEffect = pos => 
		{
			if (Singleton<ItemManager>.Instance.CurrentItem == NeedItem)
			{
				Singleton<EffectController>.Instance.ShowTouchEffect(pos, (Sounds)Enum.Parse(typeof(Sounds), Sound.name));
			}
			
			return Singleton<ItemManager>.Instance.CurrentItem == NeedItem;
		};
	}
	
	public override bool OnTouch()
	{
		if(Singleton<ItemManager>.Instance.CurrentItem != NeedItem)
		{
		    if (!string.IsNullOrEmpty(Text))
		    {
		        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Text);
		    }
		
		    return true;	
		}

		touchCount++;

		// With Decay 0.25 starting from 1, the fourth matching touch reaches 0 and completes the
		// graffiti.
		Alpha -= Decay;
		Persistence.SetValue(Persistence.ConvertKey(Flag + "_Alpha"), Alpha);
		Persistence.Save();
		
		foreach(SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, Alpha);            
		}
		
		if (Alpha <= 0f)
		{
			FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
        }
		
		return true;
	}
}
