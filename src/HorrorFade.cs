/*
 * A scare that turns to face the current scene's camera and fades its content sprites from
 * transparent to opaque over two seconds. It destroys itself once those two seconds are up.
 */
using UnityEngine;
using System.Collections;

public class HorrorFade : HorrorProduction
{
	public GameObject Content;
	
	void Start()
	{
		Content.SetActive(false);
	}
	
	public override void Play()
	{
		Content.SetActive(true);
		SetContentColor(new Color(1, 1, 1, 0));
		transform.LookAt(GameController.Instance.CurrentScene.SceneCamera.transform);
		// iTween calls SetContentColor by name on each update, so renaming that method stops the
		// fade.
		iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetContentColor", "from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 2));
		StartCoroutine(PlayCoroutine());
	}
	
	public void SetContentColor(Color color)
	{
		// Only SpriteRenderers on Content itself are tinted, not those on its children.
		SpriteRenderer[] renderers = Content.GetComponents<SpriteRenderer>();
		
		foreach (SpriteRenderer render in renderers)
		{
			render.color = color;
		}
	}
	
	IEnumerator PlayCoroutine()
	{
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
