/*
 * Starts the baby sound on enable or on any flag change, when this event's flag is First and sound
 * is enabled. On each CHANGE_SCENE notification it sets a fixed volume by scene name while the
 * sound plays. On floor2 it finds the ECToiletBabyDoor instead, and FrameUpdate then sets the
 * volume from the camera's distance to that door.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECBabySoundEvent : ECEvent
{
	public AudioSource BabySound;
	public bool Excuting;

	public List<string> Names;

	public ECToiletBabyDoor ToiletWlDoor;


	protected override void Startup ()
	{
		NotificationCenter.Instance.AddObserver(this,this.OnSceneChanged,"CHANGE_SCENE");
		Initialize();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		NotificationCenter.Instance.RemoveObserver(this,"CHANGE_SCENE");
	}

	protected override void FrameUpdate()
	{
		if(ToiletWlDoor != null)
		{
			float distance = Vector3.Distance(GameController.Instance.CurrentScene.SceneCamera.transform.position,ToiletWlDoor.transform.position);
			// The clamp keeps the volume between 0.2 and 0.8. Example: maxDistance 500 and
			// distance 200 give 0.4, so volume 0.6. Distance 50 gives 0.1, clamped to 0.2, so
			// volume 0.8.
			BabySound.volume = 1 - Mathf.Clamp(distance / BabySound.maxDistance , 0.2f , 0.8f);
		}
	}

	public void OnSceneChanged(object sceneName)
	{
		string name = sceneName.ToString();

		// Clearing the door first means distance-based volume applies only while floor2 is
		// current. Every other scene keeps the fixed volume set below.
		ToiletWlDoor = null;

		if(BabySound.isPlaying)
		{
			if(name == "floor1")
			{
				BabySound.volume = 0.1f;
			} 
			else if(name == "floor2")
			{
				ToiletWlDoor = GameController.Instance.CurrentScene.transform.GetComponentInChildren<ECToiletBabyDoor>();
			}
			else if(name == "floor3")
			{
				BabySound.volume = 0.1f;
			}
			else if(name == "floor4")
			{
				BabySound.volume = 0f;
			}
			else if(name == "toilet2fwl")
			{
				BabySound.volume = 1f;
			}
			else if(name == "toilet2fwll")
			{
				BabySound.volume = 1f;
			}
			else if(name == "toilet2fwlr")
			{
				BabySound.volume = 1f;
			}
			else if(name == "toilet2fwlc")
			{
				BabySound.volume = 0f;
				NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_TOILET2FWLC_IN);
			}
			else
			{
				BabySound.volume = 0f;
			}
		}
	}

    private void OnEnable()
	{
		if(FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First && 
			!BabySound.isPlaying &&
			PlayerDatas.Instance.IsEnableSound)
		{
			BabySound.Play();
		}
    }

    public override void OnFlagChanged(object flagName)
    {
        base.OnFlagChanged(flagName);
        if(FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First && 
			!BabySound.isPlaying &&
			gameObject.activeInHierarchy &&
			PlayerDatas.Instance.IsEnableSound)
        {
            BabySound.Play();
        }
    }
}
