/*
 * Plays an opening sequence. When the panel is shown, the music starts and the content scrolls up.
 * A coroutine then fades in the logo and a cover sprite, switches to the current scene and posts
 * two event texts, and finally the panel destroys itself. iTween drives each tween by calling
 * named methods on this object, so OnScrollCompleted, OnColorChange and OnFadeColorChange must
 * keep their names.
 */
using UnityEngine;
using System.Collections;

public class OpeningPanel : Panel 
{
	public GameObject ScrollContent;
	public tk2dSprite Logo;
	public tk2dBaseSprite Fade;
	
	private void Awake()
	{
		// The content starts 1200 units below so the scroll tween can move it to +1200, and the
		// logo and cover start transparent so the later tweens raise their alpha from 0 to 1.
		this.ScrollContent.transform.localPosition = Vector3.down * 1200f;
		this.Logo.color = new Color(this.Logo.color.r, this.Logo.color.g, this.Logo.color.b, 0f);
		this.Fade.color = new Color(this.Fade.color.r, this.Fade.color.g, this.Fade.color.b, 0f);
	}
	
	/// <summary>
	/// Left empty so that escape does nothing while the opening runs.
	/// </summary>
	protected override void OnEscape ()
	{
	}

	protected override void OnPanelShowed()
	{
		base.OnPanelShowed();
		GameManager.Sound.PlayBGM(Musics.bgm_opening);
		// The tween is set by speed, not time: at 50 units per second the 2400-unit travel lasts
		// about 48 seconds before OnScrollCompleted fires.
		iTween.MoveTo(this.ScrollContent, iTween.Hash("islocal", true, "y", 1200, "speed", 50, "easetype", iTween.EaseType.easeInSine, "oncomplete", "OnScrollCompleted", "oncompletetarget", this.gameObject));
	}
	
	private void OnScrollCompleted()
	{
		this.StartCoroutine(this.StartOpeningCoroutine());
	}
	
	private IEnumerator StartOpeningCoroutine()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 3, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnColorChange"));
		// The wait is 2 seconds longer than the 3-second logo fade, so the logo holds fully
		// visible before the cover fades in.
		yield return new WaitForSeconds(5f);
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 3, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnFadeColorChange"));
		yield return new WaitForSeconds(3f);
		// Input is locked here, locked again inside the fade callback after the scene change and
		// again after the wait, so it stays blocked until UnLock at the end.
		GameController.Instance.Lock();
		Singleton<GUIGroup>.Instance.Fade(()=>{
			// The panel is moved far back instead of being destroyed, because destroying it would
			// stop this coroutine before the event texts run.
			this.transform.position = Vector3.back * 100000f;
			GameController.Instance.GoToSceneQuick(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
			GameController.Instance.Lock();
		});
		yield return new WaitForSeconds(3f);
		GameController.Instance.Lock();
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP1.ToString());
		yield return new WaitForSeconds(3f);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP2.ToString());
		yield return new WaitForSeconds(5f);
		Object.Destroy(this.gameObject);
		// This flag is set only after the full sequence; LoadGameData reads it to choose between
		// the attention panel and loading a scene.
		PlayerDatas.Instance.IsHasGameData = true;
		GameController.Instance.UnLock();
	}
	
	private void OnColorChange(float a)
	{
		this.Logo.color = new Color(this.Logo.color.r, this.Logo.color.g, this.Logo.color.b, a);
	}
	
	private void OnFadeColorChange(float a)
	{
		this.Fade.color = new Color(this.Fade.color.r, this.Fade.color.g, this.Fade.color.b, a);
	}
}
