/*
 * Follows MSG_FLASHLIGHT_UPDATED: shows LightObject and hides the optional MaskObject while the
 * flashlight is on, and the reverse when it is off. Awake also applies the current state at once.
 */
using UnityEngine;

public class LightController : MonoBehaviour 
{
	public GameObject LightObject;
	public GameObject MaskObject;
	
	void Awake()
	{
		NotificationCenter.Instance.AddObserver(this, OnLightChanged, "MSG_FLASHLIGHT_UPDATED");
		OnLightChanged(PlayerDatas.Instance.IsFlashLightOn);
	}
	
	void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "MSG_FLASHLIGHT_UPDATED");
	}
	
	void OnLightChanged(object light)
	{
		// The payload must be a bool, which every post in LightButton supplies.
		bool isOn = (bool)light;
		
		LightObject.SetActive(isOn);
		
		if (MaskObject != null)
		{
			MaskObject.SetActive(!isOn);
		}
	}
}
