/*
 * Base for detail views posted with MSG_DETAIL_EVENT. On Start it initializes every ECEvent
 * beneath it. Each frame it refreshes event hints, suppressing them while the game is locked or
 * certain GUI states are showing. Close hides the shared detail panel, and OnClosed posts
 * CLOSE_DETAIL unless NotSendCloseMessage is set.
 */
using UnityEngine;

public class ECDetailEventData : MonoBehaviour
{
	public string Type;
	public string Name;
	public int Price;
	public Object Sound;
	public string Parameter;
	public bool NotSendCloseMessage;
	public bool IsShowHelp;
	
	public virtual string UnlockText
	{
		get { return null; }
	}

	public virtual string UnlockButtonText
	{
		get { return null; }
	}

	protected virtual void Update()
	{
		ECScene.CheckEventHint(GameManager.Display.UICamera, GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUIButton || Singleton<GUIGroup>.Instance.IsSubShowed2, null);
	}

	public virtual void OnCreate()
	{
	}

	public virtual void Initialize()
	{
		// Passing true includes inactive children, so hidden events are initialized too.
		ECEvent[] events = GetComponentsInChildren<ECEvent>(true);
		for (int i = 0; i < events.Length; i++)
		{
			events[i].Initialize();
		}
	}

	public virtual void Terminate()
	{
	}

	public virtual void Unlock(bool byCoin)
	{
	}

	public void Close()
	{
		Singleton<GUIGroup>.Instance.Detail.Hide();
	}
	
	public void OnClosed()
	{
		if (!NotSendCloseMessage)
		{
			NotificationCenter.Instance.PostNotification("CLOSE_DETAIL", this);
		}
	}

	protected virtual void Start()
	{
		Initialize();
	}
}
