/*
 * Drives a photo that moves through stages saved as Persistence bools. Using item_speed fades in
 * Water, after which item_ingashi fades in Sprite3. Using item_ingashi without the water stage
 * fades in Sprite2 instead. Touching either shown photo grants a scrap and sets geted_killphoto,
 * after which touches do nothing. Initialize hides every sprite and restores the view for the
 * saved stage, and each coroutine locks the game for the length of its fade.
 */
using UnityEngine;
using System.Collections;

public class ECPhotoShowEvent : ECTouchEvent {

    public SpriteRenderer Sprite1;
    public SpriteRenderer Sprite2;
	public SpriteRenderer Sprite3;

	public SpriteRenderer Water;

	public override void Initialize()
	{
        base.Initialize();

        if (!gameObject.activeInHierarchy)
            return;

        Sprite1.gameObject.SetActive(false);
        Sprite2.gameObject.SetActive(false);
		Sprite3.gameObject.SetActive(false);
		Water.gameObject.SetActive(false);

        // After the scrap is collected, every sprite stays hidden.
        if (Persistence.GetValue<bool>(SaveKeys.geted_killphoto))
        {
            return;
        }

        // Only the first matching branch runs, so a shown photo takes precedence over the water
        // and item stages checked later.
        if (Persistence.GetValue<bool>(SaveKeys.photo_showed) == true)
        {
            Sprite1.gameObject.SetActive(false);
            Sprite2.gameObject.SetActive(true);
            Sprite2.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (Persistence.GetValue<bool>(SaveKeys.photo_showed2) == true)
        {
            
			Sprite3.gameObject.SetActive(true);
			Sprite3.color = new Color(1f, 1f, 1f, 1f);
        }
		else if (Persistence.GetValue<bool>(SaveKeys.used_item_speed) == true && !Persistence.GetValue<bool>(SaveKeys.used_item_speed2))
		{
			// used_item_speed is saved on touch and used_item_speed2 inside the coroutine; if only
			// the first was saved, the water fade is replayed.
			StartCoroutine(EventSpeedCoroutine());
        }
		else if (Persistence.GetValue<bool>(SaveKeys.used_item_speed2) == true)
		{

				// Restores the water fully opaque without replaying the fade.
				Water.gameObject.SetActive(true);
				Water.color = new Color(1f, 1f, 1f, 1f);
		}
		else if (Persistence.GetValue<bool>(SaveKeys.used_item_ingashi) == true)
        {
            // Item used but photo_showed not yet saved: the fade is replayed, and it saves
            // photo_showed itself.
            StartCoroutine(EventCoroutine());
        }
    }

    public override bool OnTouch()
    {
		if (Persistence.GetValue<bool>(SaveKeys.geted_killphoto))
		{
			return false;
		}
        if (Persistence.GetValue<bool>(SaveKeys.photo_showed) == true)
        {
            // Each photo gives its own scrap, but both paths set geted_killphoto, so either one
            // ends the sequence.
            NotificationCenter.Instance.PostNotification("MSG_GET_SCRAP", "LK_SCRAP_PHOTOROOM_KILLPHOTO");
            FlagManager.Instance.SetFlagStatus(ECEventFlags.LK_SCRAP_PHOTOROOM_KILLPHOTO, EventFlagStatus.First, true);
			FlagManager.Instance.SetFlagStatus(ECEventFlags.check_photo ,EventFlagStatus.First,true);
            Persistence.SetValue(SaveKeys.geted_killphoto, true);
			Persistence.Save();
            Singleton<GUIGroup>.Instance.Detail.Hide();
        }

		else if (Persistence.GetValue<bool>(SaveKeys.photo_showed2) == true)
		{
			NotificationCenter.Instance.PostNotification("MSG_GET_SCRAP", "LK_SCRAP_ONOPHOTO");
			FlagManager.Instance.SetFlagStatus(ECEventFlags.LK_SCRAP_ONOPHOTO, EventFlagStatus.First, true);
			FlagManager.Instance.SetFlagStatus(ECEventFlags.check_photo ,EventFlagStatus.First,true);
			Persistence.SetValue(SaveKeys.geted_killphoto, true);
			Persistence.Save();
			Singleton<GUIGroup>.Instance.Detail.Hide();
		}
        else if(Persistence.GetValue<bool>(SaveKeys.used_item_speed2) == true)
		{
			// Once the water stage is done, only item_ingashi has an effect, and it leads to
			// Sprite3. The item is removed and the save written before the fade starts.
			if (Singleton<ItemManager>.Instance.CurrentItem == "item_ingashi")
			{
				Singleton<ItemManager>.Instance.Remove("item_ingashi");
				Persistence.SetValue(SaveKeys.used_item_ingashi2, true);
				Persistence.Save();
				StartCoroutine(EventShowPhoto2Coroutine());

			}
		}
		else if (Singleton<ItemManager>.Instance.CurrentItem == "item_ingashi")
        {
            // Reached only without the water stage, so item_ingashi here leads to Sprite2.
            Singleton<ItemManager>.Instance.Remove("item_ingashi");
            Persistence.SetValue(SaveKeys.used_item_ingashi, true);
            Persistence.Save();
            StartCoroutine(EventCoroutine());
        }
		else if (Singleton<ItemManager>.Instance.CurrentItem == "item_speed")
		{
			Singleton<ItemManager>.Instance.Remove("item_speed");
			Persistence.SetValue(SaveKeys.used_item_speed, true);
			Persistence.Save();
			StartCoroutine(EventSpeedCoroutine());
		}

		

        // Reports true even when no branch matched the current item.
        return true;
    }

    IEnumerator EventCoroutine()
    {
        GameController.Instance.Lock();
        Sprite1.gameObject.SetActive(true);
        Sprite2.gameObject.SetActive(true);
        Sprite2.color = new Color(1f, 1f, 1f, 0f);
        Sprite2.ColorTo(new Color(1f, 1f, 1f, 1f), 5f);

        // Saved when the fade starts, so a restart mid-fade restores Sprite2 fully opaque.
        Persistence.SetValue(SaveKeys.photo_showed, true);
        Persistence.Save();

        yield return new WaitForSeconds(5f);
        GameController.Instance.UnLock();
    }


	IEnumerator EventShowPhoto2Coroutine()
	{
		GameController.Instance.Lock();
		Sprite1.gameObject.SetActive(true);
		Sprite3.gameObject.SetActive(true);
		Sprite3.color = new Color(1f, 1f, 1f, 0f);
		Sprite3.ColorTo(new Color(1f, 1f, 1f, 1f), 5f);
		
		Persistence.SetValue(SaveKeys.photo_showed2, true);
		Persistence.Save();
		
		yield return new WaitForSeconds(5f);
		GameController.Instance.UnLock();
	}

	IEnumerator EventSpeedCoroutine()
	{
		GameController.Instance.Lock();

		Water.gameObject.SetActive(true);
		Water.color = new Color(1f, 1f, 1f, 0f);
		Water.ColorTo(new Color(1f, 1f, 1f, 1f), 3f);
		Persistence.SetValue(SaveKeys.used_item_speed2, true);
		Persistence.Save();

		yield return new WaitForSeconds(3f);
		GameController.Instance.UnLock();

	}
}
