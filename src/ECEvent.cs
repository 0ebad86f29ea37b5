/*
 * Base for scene events whose visibility follows a named flag. Awake subscribes to
 * MSG_FLAG_UPDATED and evaluates the flag at once. OnFlagChanged raises a status-0 flag to 1 when
 * every NeedFlags entry is 2 or 4, then hides the object at status 0 or 4 and shows it otherwise.
 * FrameUpdate runs only after Initialize.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ECEvent : MonoBehaviour
{
	public List<string> NeedFlags;
	public string NeedItem;
	public bool OverItem;
	public string Flag;
	public string Type;
	public int Round;
	public bool Initialized;
	
	protected virtual void Awake()
	{
		// Destroy is deferred to the end of the frame, so the rest of Awake still runs for an
		// event from a later round.
		if (Round > PlayerDatas.Instance.GameClearedCount)
		{
			Destroy(gameObject);
		}
		
		// "None" becomes empty, so OnFlagChanged returns early and never toggles the object.
		if (Flag == "None")
		{
			Flag = string.Empty;
		}

		NotificationCenter.Instance.AddObserver(this, OnFlagChanged, "MSG_FLAG_UPDATED");
		OnFlagChanged(null);

		Startup();
	}
	
	protected virtual void Startup ()
	{
	}
	
	protected virtual void Start ()
	{
	}
	
	public virtual void Initialize ()
	{
		Initialized = true;
	}
	
	protected virtual void Update ()
	{
		if(Initialized)
		{
			FrameUpdate();
		}
	}

	protected virtual void FrameUpdate()
	{
	}
	
	public virtual void OnFlagChanged(object flagName)
	{
		if (Flag == string.Empty)
		{
			return;
		}
        
		int flagStatus = FlagManager.Instance.GetFlagStatus(Flag);
		if (flagStatus == EventFlagStatus.Initlize)
		{
			bool opened = true;
			for (int i = 0; i < NeedFlags.Count; i++)
			{
				int status = FlagManager.Instance.GetFlagStatus(NeedFlags[i]);
				opened &= status == EventFlagStatus.Normal || status == EventFlagStatus.Hidden;
			}
			
			// An empty NeedFlags list never raises the flag, even though opened stays true.
			if (opened && NeedFlags.Count > 0)
			{
				FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.First, true);
			}
		}
		
		flagStatus = FlagManager.Instance.GetFlagStatus(Flag);
		if (flagStatus == EventFlagStatus.Initlize || flagStatus == EventFlagStatus.Hidden)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);	
		}
	}

	protected virtual void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "MSG_FLAG_UPDATED");
	}
}
