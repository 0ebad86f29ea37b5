/*
 * Acts as the shared hub for scenes and input locks. A single static Instance is set in Awake, and
 * other classes read the current scene and three lock flags through it. Start loads saved data,
 * then opens either the attention panel or the startup panel depending on whether player data
 * exists. LoadScene and GoToSceneQuick swap scenes synchronously. The multi-argument GoToScene
 * overloads instead run a coroutine that fades, loads the prefab asynchronously and unlocks at the
 * end. Every path records the scene and source in Navigation and Persistence, then posts
 * CHANGE_SCENE after the new scene is initialized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : GameControllerBase
{
	/// <summary>
	/// Assigned in Awake, so it is only valid once this object has woken. HorrorGenerator,
	/// HorrorFade and the password event read CurrentScene and the lock flags through it.
	/// </summary>
	public static GameController Instance;
	
	public IntervalHealer intervalHealer;
	public ECScene CurrentScene;
	
	/// <summary>
	/// Set by Lock and cleared by UnLock. While any of these three flags is true, HorrorGenerator
	/// skips its timed, tap and close-detail scares.
	/// </summary>
	public bool IsLock;
	public bool IsLockUI;
	public bool IsLockEvent;
	public Transform SceneParent;
	/// <summary>
	/// Cached copy of the saved movie count; it is written back to storage only through
	/// SetMovieCount.
	/// </summary>
	public int movieCount;
	
	public override void Start()
	{
		base.Start();
		
		RenderSettings.ambientSkyColor = Color.black;
		
		// Defaults to 1 when no value has been saved yet.
		movieCount = Persistence.GetValue<int>(SaveKeys.MovieCount, 1);
		// The healer reads and writes the count through these delegates, so every change it makes
		// goes through SetMovieCount and is saved at once.
		intervalHealer.GetCount = GetMovieCount;
		intervalHealer.SetCount = SetMovieCount;
		
		
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		
		// Data must be loaded before Startup, which checks PlayerDatas.IsHasGameData to choose the
		// first panel.
		LoadGameData();
		
		Singleton<GUIGroup>.Instance.Text.Show();
		Startup();
	}
	
	public void Startup()
	{
		if (!PlayerDatas.Instance.IsHasGameData)
		{
			Singleton<GUIGroup>.Instance.ShowAttentionPanel();
		}
		else
		{
			Singleton<GUIGroup>.Instance.ShowStartupPanel();
		}
	}
	
	public void LoadGameData()
	{
		PlayerDatas.Instance.Load();
		Singleton<Navigation>.Instance.Load();
		FlagManager.Instance.Load();
		Singleton<ItemManager>.Instance.Load();
	}
	
	public int GetMovieCount()
	{
		return movieCount;
	}
	
	public void SetMovieCount(int count)
	{
		movieCount = count;
		
		// Writes through to persistent storage on every call rather than waiting for a later save.
		Persistence.SetValue(SaveKeys.MovieCount, movieCount);
		Persistence.Save();
	}
	
	public void Lock()
	{
		IsLock = true;
	}
	
	public void UnLock()
	{
		IsLock = false;
	}
	
	public void LockEvent()
	{
		IsLockEvent = true;
	}
	
	public void UnLockEvent()
	{
		IsLockEvent = false;
	}
	
	public void LockUI()
	{
		IsLockUI = true;
	}
	
	public void UnLockUI()
	{
		IsLockUI = false;
	}
	
	void Awake()
	{
		Instance = this;
		// Runs before any Start, so SceneParent is cleared before a scene is ever parented to it.
		SceneParent.Clear();
	}
	
	public int GetCompleteRate()
	{
		// Completion is the share of ECEventFlags names starting with clear_ whose status is
		// Normal, scaled to 100 and truncated. For example, 3 Normal out of 8 gives 3 / 8 * 100 =
		// 37.5, returned as 37. Floats keep the division from truncating before scaling.
		string[] flags = System.Enum.GetNames(typeof(ECEventFlags));
		float total = 0;
		float progress = 0;
		
		for (int i = 0; i < flags.Length; i++)
		{
			if (flags[i].StartsWith("clear_"))
			{
				total++;
				
				if (FlagManager.Instance.GetFlagStatus(flags[i]) == EventFlagStatus.Normal)
				{
					progress++;
				}
			}
		}
		
		return (int)(progress / total * 100);
	}
	
	#region Scene Load Methods
	
	public void ShowEnding(int number)
	{
		// The lock is left set; nothing in this method releases it.
		Lock();
		
		SceneParent.Clear();
		
		Singleton<GUIGroup>.Instance.ShowEndingPanel(number);
	}
	
	public void LoadScene(string scene, string source)
	{
		Lock();
		
		SceneParent.Clear();
		// The dustbin is where HorrorGenerator parents the scares it spawns, so it is cleared
		// along with the old scene.
		Singleton<DustbinController>.Instance.transform.Clear();
		
		Debug.Log("Load : scenes/" + scene);
		
		ECScene newScene = GameManager.Load<ECScene>("scenes/" + scene);
		
		// Music stops when the new scene has none, or when a clip with a different name is
		// playing. A clip with the same name keeps playing across the change.
		if (newScene.Music == null)
		{
			GameManager.Sound.StopBGM();
		}
		else
		{
			if (GameManager.Sound.BGMPlayer.clip != null &&
				GameManager.Sound.BGMPlayer.clip.name != newScene.Music.name)
			{
				GameManager.Sound.StopBGM();
			}
		}
		
		newScene.gameObject.SetActive(true);
		CurrentScene = newScene;
		
		Singleton<GUIGroup>.Instance.HUD.Show();
		Singleton<GUIGroup>.Instance.Text.Show();
		Singleton<GUIGroup>.Instance.HUD.Fomat();
		
		newScene.transform.SetParent(SceneParent);
		
		Singleton<Navigation>.Instance.CurrentScene = scene;
		Singleton<Navigation>.Instance.CurrentSource = source;
		
		// Floor scenes map to zero-based floor indices: floor1 is 0, floor2 is 1, floor3 is 2,
		// floor4 is 3 and floorb1 is 4. Any other scene leaves CurrentFloor and its saved value as
		// they were.
		if (scene == "floor3")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 2;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor2")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 1;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor1")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 0;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor4")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 3;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floorb1")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 4;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		
		Persistence.SetValue(SaveKeys.CurrentScene, scene);
		Persistence.SetValue(SaveKeys.CurrentSource, source);
		Persistence.Save();
		
		Singleton<MemoryWarningReciever>.Instance.Collect();
		// Initialize gets false here and true from GoToSceneQuick. In both, the scene is already
		// parented and Navigation already updated when it runs.
		newScene.Initialize(false);
		
		// Posted after CurrentScene is set, so listeners reading
		// GameController.Instance.CurrentScene see the new scene.
		NotificationCenter.Instance.PostNotification(MSG.CHANGE_SCENE, scene);
	}
	
	/// <summary>
	/// Swaps scenes without locking, fading, stopping music or clearing the dustbin. It also leaves
	/// CurrentFloor unchanged, even for floor scenes.
	/// </summary>
	public void GoToSceneQuick(string scene, string source)
	{
		SceneParent.Clear();
		
		ECScene newScene = GameManager.Load<ECScene>("scenes/" + scene);
		
		newScene.gameObject.SetActive(true);
		CurrentScene = newScene;
		
		Singleton<GUIGroup>.Instance.HUD.Show();
		Singleton<GUIGroup>.Instance.Text.Show();
		Singleton<GUIGroup>.Instance.HUD.Fomat();
		
		newScene.transform.SetParent(SceneParent);
		
		Singleton<Navigation>.Instance.CurrentScene = scene;
		Singleton<Navigation>.Instance.CurrentSource = source;
		Persistence.SetValue(SaveKeys.CurrentScene, scene);
		Persistence.SetValue(SaveKeys.CurrentSource, source);
		Persistence.Save();
		
		newScene.Initialize(true);
		NotificationCenter.Instance.PostNotification(MSG.CHANGE_SCENE, scene);
	}
	
	public void GoToScene(string scene, string source)
	{
		// Only this two-argument overload goes through GUIGroup.Fade and LoadScene; every other
		// overload ends in GoToSceneCoroutine.
		Singleton<GUIGroup>.Instance.Fade(() => {
			Instance.LoadScene(scene, source);	
		});
	}
	
	public void GoToScene(string scene, string source, bool fade)
	{
		GoToScene(scene, source, fade, null);
	}
	
	public void GoToScene(string scene, string source, System.Action callback)
	{
		// Fading is on by default for the callback-only overload.
		GoToScene(scene, source, true, 0f, callback);
	}
	
	public void GoToScene(string scene, string source, bool fade, System.Action callback)
	{
		GoToScene(scene, source, fade, 0f, callback);
	}
	
	public void GoToScene(string scene, string source, bool fade, float delay, System.Action callback)
	{
		StartCoroutine(GoToSceneCoroutine(scene, source, fade, delay, callback));
	}
	
	/// <summary>
	/// The lock is held from the start until the final fade-out finishes. The callback runs after
	/// the fade-in but before SceneParent is cleared, so the old scene is still present when it
	/// runs.
	/// </summary>
	public IEnumerator GoToSceneCoroutine(string scene, string source, bool fade, float delay, System.Action callback)
	{
		Lock();
		
		yield return new WaitForSeconds(delay);
		
		if (fade)
		{
			// FadeIn(1) is paired with a one-second wait, so the screen is covered before the
			// swap.
			Singleton<GUIGroup>.Instance.FadeIn(1);
			yield return new WaitForSeconds(1);
		}
		
		if (callback != null)
		{
			callback();
		}
		
		SceneParent.Clear();
		
		// Unlike LoadScene, music is always stopped here, and sound effects too, whatever the new
		// scene plays.
		GameManager.Sound.StopBGM();
		GameManager.Sound.StopSE();
		Resources.UnloadUnusedAssets();
		
		ResourceRequest resReq = Resources.LoadAsync<GameObject>("scenes/" + scene);
		
		// Polled once per frame until the asynchronous load finishes; progress is only logged.
		while (!resReq.isDone)
		{
			Debug.Log("Loading progress:" + resReq.progress);
			yield return new WaitForSeconds(0);
		}
		
		// No SetActive(true) call follows here, so the prefab's own active state is kept, unlike
		// in LoadScene and GoToSceneQuick.
		ECScene newScene = ((GameObject)Instantiate(resReq.asset)).GetComponent<ECScene>();
		
		CurrentScene = newScene;
		
		newScene.transform.SetParent(SceneParent);
		
		
		Singleton<Navigation>.Instance.CurrentScene = scene;
		Singleton<Navigation>.Instance.CurrentSource = source;
		
		if (scene == "floor3")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 2;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor2")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 1;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor1")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 0;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floor4")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 3;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		else if (scene == "floorb1")
		{
			Singleton<Navigation>.Instance.CurrentFloor = 4;
			Persistence.SetValue(SaveKeys.CurrentFloor, Singleton<Navigation>.Instance.CurrentFloor);
		}
		
		Persistence.SetValue(SaveKeys.CurrentScene, scene);
		Persistence.SetValue(SaveKeys.CurrentSource, source);
		Persistence.Save();
		
		
		Singleton<GUIGroup>.Instance.HUD.Show();
		Singleton<GUIGroup>.Instance.Text.Show();
		Singleton<GUIGroup>.Instance.HUD.Fomat();
		
		newScene.Initialize(false);
		NotificationCenter.Instance.PostNotification(MSG.CHANGE_SCENE, scene);
		
		// The matching fade-out runs after the scene is initialized, and UnLock follows only once
		// it has finished.
		if (fade)
		{
			Singleton<GUIGroup>.Instance.FadeOut(1);
			yield return new WaitForSeconds(1);
		}
		
		UnLock();
	}
	
	#endregion
	
	
	
	public void Clear()
	{
		SceneParent.transform.Clear();
	}
}
