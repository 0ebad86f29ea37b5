/*
 * Picks and spawns random horror productions in response to scene events and a timer. At startup
 * the serialized Productions are grouped by type. Each trigger asks FindHorrorProduction for one
 * type; it drops entries that ignore the current scene, picks one at random, rolls its ProduceRate
 * and loads its prefab. A successful spawn sets IsProduced, which halts the LateUpdate timer until
 * the next scene change resets it. Corridor scenes get light effects, but only shake-bag and
 * camera-rotation scares.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HorrorGenerator : Singleton<HorrorGenerator>
{
	public HorrorProductionData[] Productions;
	/// <summary>
	/// With the default of 0, the timer fires on every unlocked frame.
	/// </summary>
	public float NextProduceTime = 0;
	public float CurrentTime = 0;
	/// <summary>
	/// Set by any successful spawn, including tap and close-detail ones, and cleared only in
	/// OnSceneChange.
	/// </summary>
	public bool IsProduced = false;
	public int TapCount = 0;
	
	/// <summary>
	/// Every type a trigger asks for must appear in Productions at least once, because
	/// FindHorrorProduction reads this dictionary through its indexer.
	/// </summary>
	public Dictionary<HorrorProductionTypes, List<HorrorProductionData>> ProductionDictionary = new Dictionary<HorrorProductionTypes, List<HorrorProductionData>>();
	
	protected override void Initialize()
	{
		base.Initialize();
		
		for (int i = 0; i < Productions.Length; i++)
		{
			if (!ProductionDictionary.ContainsKey(Productions[i].Type))
			{
				ProductionDictionary.Add(Productions[i].Type, new List<HorrorProductionData>());
			}
			
			ProductionDictionary[Productions[i].Type].Add(Productions[i]);
		}
		
		// Each observer added here is removed in OnDestroy under the same message name.
		NotificationCenter.Instance.AddObserver(this, OnSceneChange, "CHANGE_SCENE");
		NotificationCenter.Instance.AddObserver(this, On3DSceneCameraRotating, "SCENE_CAMERA_ROTATING");
		NotificationCenter.Instance.AddObserver(this, On3DSceneCameraRotated, "SCENE_CAMERA_ROTATED");
		NotificationCenter.Instance.AddObserver(this, On3DSceneCameraMoved, "SCENE_CAMERA_MOVED");
		NotificationCenter.Instance.AddObserver(this, OnSceneTaped, "SCENE_TAPED");
		NotificationCenter.Instance.AddObserver(this, OnCloseDetail, "CLOSE_DETAIL");
	}
	
	#region Horroe Productions
	
	public void ShowHorrorProduction()
	{
		if (!Singleton<Navigation>.Instance.CheckForward(2))
		{
			return;
		}
	}
	
	private void OnSceneChange(object obj)
	{
		IsProduced = false;
		CurrentTime = 0;
		TapCount = 0;
		
		
		// Light effects are added only in corridor scenes, and only while floor4_opening is still
		// Hidden.
		if (GameController.Instance.CurrentScene as ECCorridorScene != null)
		{
			if (FlagManager.Instance.GetFlagStatus(ECEventFlags.floor4_opening) != EventFlagStatus.Hidden)
			{
				return;
			}
			
			Transform lights = null;
			
			// Tries 1f_map through 4f_map under ECBackgroundLayer and uses the first lights object
			// found.
			for (int i = 1; i <= 4; i++)
			{
				lights = GameController.Instance.CurrentScene.transform.Find("ECBackgroundLayer/" + i + "f_map/lights");
				
				if (lights != null)
				{
					break;
				}
			}
			
			if (lights != null)
			{
				foreach (Transform light in lights)
				{
					// One effect is loaded for each child of lights and placed at that light's
					// origin.
					ECCorridorLightEffect effect = GameManager.Load<ECCorridorLightEffect>("horror/ECCorridorLightEffect");
					
					effect.transform.SetParent(light);
					effect.transform.localPosition = Vector3.zero;
				}
			}
		}
	}
	
	private void OnCloseDetail(object obj)
	{
		if (GameController.Instance.IsLock || GameController.Instance.IsLockEvent || GameController.Instance.IsLockUI)
		{
			return;
		}
		
		
		ECScene scene = GameController.Instance.CurrentScene;
		
		if (GameController.Instance.CurrentScene as ECCorridorScene == null)
		{
			HorrorProduction horro = FindHorrorProduction(scene.name, HorrorProductionTypes.Ghost2DLayerClose);
		
			if (horro != null)
			{
				horro.Play();
			}
		}
	}
	
	private void On3DSceneCameraRotating(object obj)
	{
		ECScene scene = GameController.Instance.CurrentScene;
		
		HorrorProduction horro = FindHorrorProduction(scene.name, HorrorProductionTypes.Ghost3DCameraRotating);
		
		if (horro != null)
		{
			horro.Play();
		}
	}
	
	private void On3DSceneCameraRotated(object obj)
	{
	}
	
	private void On3DSceneCameraMoved(object obj)
	{
	}
	
	private void OnSceneTaped(object obj)
	{
		// The counter reaches 11 on the eleventh tap, resets, and only then tries a scare. The
		// reset happens even when a lock or a sub panel causes an early return, so that round of
		// taps is used up.
		TapCount++;
		
		if (TapCount > 10)
		{
			TapCount = 0;
			
			if (GameController.Instance.IsLock || GameController.Instance.IsLockEvent || GameController.Instance.IsLockUI || Singleton<GUIGroup>.Instance.IsSubShowed)
			{
				return;
			}
			
			
			ECScene scene = GameController.Instance.CurrentScene;
		
			if (scene as ECCorridorScene == null)
			{
				HorrorProduction horro = FindHorrorProduction(scene.name, HorrorProductionTypes.GhostScreenTap);
				
				if (horro != null)
				{
					horro.Play();
				}
			}
		}
	}

	private void LateUpdate()
	{
		if (IsProduced || 
			GameController.Instance.IsLock || 
			GameController.Instance.IsLockEvent || 
			GameController.Instance.IsLockUI)
		{
			return;
		}
		
		// Time only accumulates while nothing is locked and no scare has spawned since the last
		// scene change.
		CurrentTime += Time.deltaTime;
		
		if (CurrentTime > NextProduceTime)
		{
			CurrentTime = 0;
			
			if (GameController.Instance.CurrentScene != null)
			{
				ECScene scene = GameController.Instance.CurrentScene;
				
				// Corridor scenes skip the slide scare and go straight to the shake-bag check. The
				// same fallback happens when a sub panel is showing or the slide roll fails.
				if (scene as ECCorridorScene != null)
				{
					
				}
				else if (!Singleton<GUIGroup>.Instance.IsSubShowed)
				{
			 		HorrorProduction horro = FindHorrorProduction(scene.name, HorrorProductionTypes.Ghost2DSceneSlide);
			
					if (horro != null)
					{
						horro.Play();
						return;
					}
				}
				
				HorrorProduction horro2 = FindHorrorProduction(scene.name, HorrorProductionTypes.GhostShakeBag);
				
				if (horro2 != null)
				{
					horro2.Play();
				}
			}
		}
	}
	
	private HorrorProduction FindHorrorProduction(string sceneName, HorrorProductionTypes type)
	{
		// Copies the list so that removing ignored scenes leaves the dictionary untouched. The i--
		// keeps the index on the element that moved into the removed slot.
		List<HorrorProductionData> candidates = new List<HorrorProductionData>(ProductionDictionary[type]);
		
		for (int i = 0; i < candidates.Count; i++)
		{
			if (candidates[i].IgnoreScenes.Contains(sceneName))
			{
				candidates.RemoveAt(i--);
			}
		}
		
		if (candidates.Count > 0)
		{
			HorrorProductionData data = candidates[UnityEngine.Random.Range(0, candidates.Count)];
			
			// Range(0, 101) yields 0 to 100, so the chance is ProduceRate out of 101. A rate of 30
			// passes on 0 through 29, about 29.7%.
			if (UnityEngine.Random.Range(0, 100 + 1) < data.ProduceRate)
			{
				HorrorProduction horro = GameManager.Load<HorrorProduction>(data.Prefab);
				
				// Parented under the dustbin, which LoadScene clears on its next scene change.
				horro.transform.SetParent(Singleton<DustbinController>.Instance.transform);
				
				IsProduced = true;
				
				return horro;
			}
		}
		
		return null;
	}
	
	void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "CHANGE_SCENE");
		NotificationCenter.Instance.RemoveObserver(this, "SCENE_CAMERA_ROTATED");
		NotificationCenter.Instance.RemoveObserver(this, "SCENE_CAMERA_MOVED");
		NotificationCenter.Instance.RemoveObserver(this, "SCENE_CAMERA_ROTATING");
		NotificationCenter.Instance.RemoveObserver(this, "SCENE_TAPED");
		NotificationCenter.Instance.RemoveObserver(this, "CLOSE_DETAIL");
	}
	
	protected virtual void Exctue2DSceneSlide()
	{
	}
	
	#endregion
}
