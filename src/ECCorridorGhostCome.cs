/*
 * A ghost effect hidden at Start that, on Play, shows its content, turns toward the camera and
 * moves to within 20 units of it in 0.5 s. A coroutine locks input, fires the shock sound,
 * vibration and camera shake on arrival, then unlocks and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ECCorridorGhostCome : HorrorProduction {

	public GameObject Content;
	
	private void Start()
	{
		Content.SetActive(false);
	}
	
	/// <summary>
	/// 怪現象を実行する。
	/// </summary>
	public override void Play ()
	{
		Content.SetActive(true);
		
		// カメラを向く。
		this.transform.LookAt(GameController.Instance.CurrentScene.SceneCamera.transform);
		
		// カメラの方へ移動する。
		iTween.MoveAdd(this.gameObject, Vector3.forward * (Vector3.Distance(this.transform.position, GameController.Instance.CurrentScene.SceneCamera.transform.position) - 20.0f), 0.5f);
		StartCoroutine(PlayCoroutine());
	}
	
	private IEnumerator PlayCoroutine()
	{
		// 操作を禁止する。
		GameController.Instance.Lock();
		
		// This wait matches the 0.5 s move, so the shock lands as the ghost arrives.
		yield return new WaitForSeconds(0.5f);
		
		GameManager.Sound.PlaySE(Sounds.se_shock);
		GameManager.Sound.Vibrate();
		EffectController.Instance.ShakeSceneCamera();
		
		yield return new WaitForSeconds(1.0f);
		
		GameController.Instance.UnLock();
		
		Destroy(gameObject);
	}
}
