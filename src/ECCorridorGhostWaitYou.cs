/*
 * A ghost that tints its content on Awake and turns it toward the camera every frame. When the
 * camera comes within DestroyDistance, it starts a one-time exit. If IsCome is set, it first
 * slides to the camera's position at its own height. It then fades alpha to zero over 1 s and is
 * destroyed after 1 s.
 */
using UnityEngine;

public class ECCorridorGhostWaitYou : HorrorProduction {

	public GameObject Content;
	public float DestroyDistance = 500f;
	public Color DefaultColor;	
	public bool IsCome;
	/// <summary>
	/// This latch keeps the exit tweens and Destroy from being scheduled more than once.
	/// </summary>
	public bool Destroying;

	/// <summary>
	/// Random.Range(0, 2) returns 0 or 1, so IsCome is an even coin flip.
	/// </summary>
	private void Awake()
	{
		// 色変
		Content.GetComponentInChildren<ECGhostShaderFacilitator>().SetColor(DefaultColor);

		// 近づいてくるかどうかを決める。
		IsCome = Random.Range(0, 2) == 0;
	}

	private void Update()
	{

		// カメラの方を向く
		Content.transform.LookAt(GameController.Instance.CurrentScene.SceneCamera.transform);
		
		if(!Destroying && Vector3.Distance(GameController.Instance.CurrentScene.SceneCamera.transform.position, this.transform.position) < DestroyDistance)
		{
			Destroying = true;

			if(IsCome)
			{
				Vector3 position =  GameController.Instance.CurrentScene.SceneCamera.transform.position;
				// Keeping its own y means the ghost moves only horizontally toward the camera.
				position.y = this.transform.position.y;
				iTween.MoveTo(this.gameObject, iTween.Hash("position", position, "time", 0.5, "easetype", iTween.EaseType.linear));
			}

			// 色が透けていく。
			Color c = DefaultColor;
			c.a = 0;
			// ValueTo calls ColorUpdate by name on each step, going from DefaultColor to the same
			// color with alpha 0.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", DefaultColor, "to", c, "time", 1, "onupdate", "ColorUpdate"));				
			Destroy(this.gameObject, 1f);
		}
	}

	private void ColorUpdate(Color color)
	{
		Content.GetComponentInChildren<ECGhostShaderFacilitator>().SetColor(color);
	}
}
