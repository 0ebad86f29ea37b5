/*
 * Runs a scripted opening. Initialize locks the game, points every HUD controller button's
 * Receiver at this object, and starts a timed coroutine. That coroutine slides one ghost sprite
 * past the camera, turns the view to the right, sends a second ghost drifting along z, posts event
 * texts and then unlocks. While the buttons point here, Left and Right only post a text and Move
 * steps the camera one grid cell along X. Reaching column 37 starts a second coroutine, which
 * replaces the drifting ghost held in backHorror with an eye sprite for a jolt, saves navigation,
 * sets follow-up flags and hands the buttons back to the HUD.
 */
using UnityEngine;
using System.Collections;

public class ECOpeningEvent : ECEvent {

	public Sprite LeftHorror;
	public Sprite BackHorror;
	public Sprite EyeHorror;
	public Material GhostMaterial;

	/// <summary>
	/// Holds the sprite shared by both coroutines: created in the first, destroyed and recreated in
	/// the second.
	/// </summary>
	private SpriteRenderer backHorror;

	public override void Initialize()
	{
		base.Initialize ();

		// Leaves before locking or taking over buttons, because a coroutine cannot be started on
		// an inactive object.
		if(!gameObject.activeInHierarchy)
			return;
		GameController.Instance.Lock ();

		var buttons = Singleton<GUIGroup>.Instance.HUD.ControllerButton.GetComponentsInChildren<Button>(); 
		foreach (var button in buttons) {
			button.Receiver = gameObject;
		}

		StartCoroutine (StartOpeningCoroutine ());
	}

	IEnumerator StartOpeningCoroutine()
	{
		GameController.Instance.Lock ();
		var leftHorror = new GameObject().AddComponent<SpriteRenderer> ();
		leftHorror.transform.SetParent (Singleton<DustbinController>.Instance.transform);
		leftHorror.material = GhostMaterial;
		// Copies this object's layer so the ghost is drawn by the same cameras as the event.
		leftHorror.gameObject.layer = gameObject.layer;
		leftHorror.sprite = LeftHorror;
		leftHorror.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		// Places the ghost 150 units left of the camera, 20 down and 120 along world z. The
		// 300-unit x MoveAdd below carries it to 150 units right over one second.
		var lhpos = GameController.Instance.CurrentScene.SceneCamera.transform.position + new Vector3(-150, -20f, 120);
		
		leftHorror.transform.position = lhpos;
		yield return new WaitForSeconds (1f);
		iTween.MoveAdd(leftHorror.gameObject, iTween.Hash("x", 300, "time",1f, "easetype", iTween.EaseType.linear));
		GameManager.Sound.PlaySE (Sounds.se_ghost_slide);

		yield return new WaitForSeconds (1f);
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP3.ToString());
		// Destroyed one second after the slide starts, which is when the one-second tween ends.
		Destroy(leftHorror.gameObject);
		yield return new WaitForSeconds (2f);

		iTween.RotateTo(((ECCorridorScene)GameController.Instance.CurrentScene).SceneCameraParent.gameObject, iTween.Hash("y", 90, "islocal", true, "time", 1));
		// Sets the navigation direction to Right alongside the 90-degree parent turn, so that
		// navigation agrees with what the camera now faces.
		Singleton<Navigation>.Instance.CurrentDirection = Directions.Right;
		iTween.RotateTo(GameController.Instance.CurrentScene.SceneCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1));

		backHorror = new GameObject().AddComponent<SpriteRenderer> ();
		backHorror.transform.SetParent (Singleton<DustbinController>.Instance.transform);
		backHorror.material = GhostMaterial;
		backHorror.gameObject.layer = gameObject.layer;
		backHorror.sprite = BackHorror;
		backHorror.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		backHorror.transform.localEulerAngles = Vector3.up * 90f;
		// This ghost starts 300 units along x from the camera and is turned 90 degrees about y to
		// face it. It drifts 2100 units along z over 5 seconds, which matches the 3 + 2 seconds
		// waited before UnLock.
		var bhpos = GameController.Instance.CurrentScene.SceneCamera.transform.position + new Vector3 (300, -20, 0);
		
		backHorror.transform.position = bhpos;
		iTween.MoveAdd(backHorror.gameObject, iTween.Hash("z", 2100, "time",5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (3f);
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP4.ToString());
		yield return new WaitForSeconds (2f);
		// backHorror is left in the scene here; StartOpening2Coroutine destroys it later.
		GameController.Instance.UnLock ();

	}

	public void Left()
	{
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP5.ToString());
	}

	public void Move()
	{
		MoveForwad ();
	}

	public void Right()
	{
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP5.ToString());
	}

	public void MoveForwad()
	{
		// Each call advances exactly one column; nothing here checks the upper bound apart from
		// the trigger at 37.
		Singleton<Navigation>.Instance.CurrentX++;

		var gridWidth = 300;

		var data = MasterDatas.Floors [Singleton<Navigation>.Instance.CurrentFloor]; 
		var x = data.GridX;
		var y = data.GridY; 
		var spacing = 0;
		// Centers the grid on the origin with integer math. For GridX 4: 1200 / -2 + 150 = -450,
		// so columns 0 to 3 land at -450, -150, 150 and 450.
		var centerX = (gridWidth * x + spacing * (x - 1)) / -2 + gridWidth / 2; 
		var centerY = (gridWidth * y + spacing * (y - 1)) / -2 + gridWidth / 2;


		// Keeps the height fixed at 140 and negates the row offset, so rows advance toward -z
		// while columns advance toward +x.
		iTween.MoveTo(((ECCorridorScene)GameController.Instance.CurrentScene).SceneCameraParent.gameObject, iTween.Hash("position", new Vector3(Singleton<Navigation>.Instance.CurrentX * gridWidth + centerX, 140, -(Singleton<Navigation>.Instance.CurrentY * gridWidth) -centerY), "islocal", true, "time", 1));
		iTween.RotateTo(GameController.Instance.CurrentScene.SceneCamera.gameObject, iTween.Hash("rotation", Vector3.zero, "islocal", true, "time", 1));
		GameManager.Sound.PlaySE (Sounds.se_ashioto);

		
		// Uses an exact match, so the second sequence starts only on the step that lands on column
		// 37.
		if (Singleton<Navigation>.Instance.CurrentX == 37) {
			GameController.Instance.Lock ();
			StartCoroutine(StartOpening2Coroutine ());
		}
	}

	IEnumerator StartOpening2Coroutine()
	{
		yield return new WaitForSeconds (1f);
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP6.ToString());
		yield return new WaitForSeconds (5f);
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP7.ToString());
		yield return new WaitForSeconds (6f);
		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP8.ToString());
		yield return new WaitForSeconds (6f);
		Destroy (backHorror.gameObject);

		// Reuses the backHorror field for the eye sprite, which appears at camera height 200 units
		// along x.
		backHorror = new GameObject().AddComponent<SpriteRenderer> ();
		backHorror.transform.SetParent (Singleton<DustbinController>.Instance.transform);
		backHorror.material = GhostMaterial;
		backHorror.gameObject.layer = gameObject.layer;
		backHorror.sprite = EyeHorror;
		backHorror.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		backHorror.transform.localEulerAngles = Vector3.up * 90f;
		var bhpos = GameController.Instance.CurrentScene.SceneCamera.transform.position + new Vector3 (200, 0, 0);
		
		backHorror.transform.position = bhpos;
		// Pulls the eye 100 units toward -z in a tenth of a second, together with the shock sound,
		// camera shake and vibration.
		iTween.MoveAdd(backHorror.gameObject, iTween.Hash("z", -100, "time",0.1f));

		GameManager.Sound.PlaySE (Sounds.se_shock);
		Singleton<EffectController>.Instance.ShakeSceneCamera ();
		GameManager.Sound.Vibrate ();
		yield return new WaitForSeconds (2f);
		Destroy(backHorror.gameObject);

		NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP9.ToString());
		GameController.Instance.UnLock ();
		// Saves the position before the flags change, then hides this event's own Flag.
		Singleton<Navigation>.Instance.Save ();
		FlagManager.Instance.SetFlagStatus (ECEventFlags.floor4_news, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus (ECEventFlags.floor4_item_block1, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus (Flag, EventFlagStatus.Hidden, true, true);

		// Returns the controller buttons to the HUD, undoing the takeover done in Initialize.
		var buttons = Singleton<GUIGroup>.Instance.HUD.ControllerButton.GetComponentsInChildren<Button>(); 
		foreach (var button in buttons) {
			button.Receiver = Singleton<GUIGroup>.Instance.HUD.gameObject;
		}
	}

}
