/*
 * When Play runs, shows Hair, places this object 100 units from the scene camera along the current
 * navigation direction, then lifts it and destroys it when the move ends. Awake subscribes to
 * SCENE_CAMERA_ROTATED, and the handler or OnDestroy removes that subscription.
 */
using UnityEngine;

public class EC3DSceneCameraRotating : HorrorProduction
{
	public GameObject Hair;

	void Awake()
	{
		NotificationCenter.Instance.AddObserver(this,this.OnCameraRotated,"SCENE_CAMERA_ROTATED");
	}

	private void OnCameraRotated(object obj)
	{
		NotificationCenter.Instance.RemoveObserver(this,"SCENE_CAMERA_ROTATED");
	}

	void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this,"SCENE_CAMERA_ROTATED");
	}

	/// <summary>
	/// iTween calls this by name through the "oncomplete" key, so renaming it stops the object from
	/// being destroyed.
	/// </summary>
	void OnMoved()
	{
		Destroy(gameObject);
	}

	public override void Play()
	{
		base.Play();
		Hair.gameObject.SetActive(true);

		if(Singleton<Navigation>.Instance.CurrentDirection == Directions.Back)
		{
			transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position + Vector3.back * 100;
		}
		if(Singleton<Navigation>.Instance.CurrentDirection == Directions.Forward)
		{
			transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position + Vector3.forward * 100;
		}
		if(Singleton<Navigation>.Instance.CurrentDirection == Directions.Right)
		{
			// Only Left and Right turn the object 90 degrees about the vertical axis. Example:
			// with the camera at (0,0,0) and direction Right, the object ends up at (100,0,0).
			transform.eulerAngles = Vector3.up * 90;
			transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position + Vector3.right * 100;
		}
		if(Singleton<Navigation>.Instance.CurrentDirection == Directions.Left)
		{
			transform.eulerAngles = Vector3.up * 90;
			transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position + Vector3.left * 100;
		}
		// MoveAdd is relative, so the object rises 500 units from where it was just placed.
		iTween.MoveAdd(gameObject,
			iTween.Hash(
				"delay",.3f,
				"y",500,
				"time",1,
				"oncomplete","OnMoved",
				"easetype",iTween.EaseType.linear));
	}
}
