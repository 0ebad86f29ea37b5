/*
 * Flashlight toggle tied to ownership of item_flashlight2. Without the item, its collider is off,
 * the light is forced off and both sprites are hidden. With the item, On and Off flip
 * PlayerDatas.IsFlashLightOn, swap the sprites and broadcast MSG_FLASHLIGHT_UPDATED. The button
 * also listens for that message, so its sprites follow changes made elsewhere.
 */
using UnityEngine;

public class LightButton : Button
{
	public GameObject OnSprite;
	public GameObject OffSprite;
	
	void Start()
	{
		NotificationCenter.Instance.AddObserver(this, OnFlashLightChanged, "MSG_FLASHLIGHT_UPDATED");	
		NotificationCenter.Instance.AddObserver(this, OnItemChanged, "ITEM_UPDATED");	
	}
	
	public void OnItemChanged(object nothing)
	{
		if (Singleton<ItemManager>.Instance.ContainsItem("item_flashlight2"))
		{
			GetComponent<BoxCollider2D>().enabled = true;
			// If both sprites were hidden because the item was missing, gaining it switches the
			// light on. If the off sprite is showing, the state is left alone.
			if (!OffSprite.activeSelf)
				On();
		}
		else
		{
			GetComponent<BoxCollider2D>().enabled = false;
			PlayerDatas.Instance.IsFlashLightOn = false;
			
			NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);
			
			OnSprite.SetActive(false);
			OffSprite.SetActive(false);
		}
	}
	
	public void OnFlashLightChanged(object flag)
	{
		OnSprite.SetActive(PlayerDatas.Instance.IsFlashLightOn);
		OffSprite.SetActive(!PlayerDatas.Instance.IsFlashLightOn);
	}
	
	/// <summary>
	/// Reapplies the stored light state every time the button is enabled.
	/// </summary>
	public void OnEnable()
	{
		if (Singleton<ItemManager>.Instance.ContainsItem("item_flashlight2"))
		{
			GetComponent<BoxCollider2D>().enabled = true;
			
			if (PlayerDatas.Instance.IsFlashLightOn)
			{
				On();
			}
			else
			{
				Off();
			}
		}
		else
		{
			GetComponent<BoxCollider2D>().enabled = false;
			PlayerDatas.Instance.IsFlashLightOn = false;
			
			NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);
			
			OnSprite.SetActive(false);
			OffSprite.SetActive(false);
		}
	}
	
	public void On()
	{
		PlayerDatas.Instance.IsFlashLightOn = true;
		
		OnSprite.SetActive(true);
		OffSprite.SetActive(false);
		
		NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", true);
	}
	
	public void Off()
	{
		PlayerDatas.Instance.IsFlashLightOn = false;
		
		OnSprite.SetActive(false);
		OffSprite.SetActive(true);
		
		NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);
	}
	
	public bool IsOn
	{
		get
		{
			// Uses activeInHierarchy, so this reads false whenever the button itself is inactive,
			// even if the light is on.
			return OnSprite.activeInHierarchy;
		}
	}
}
