/*
 * A settings menu. Three toggles flip the music, sound and vibration flags on PlayerDatas and show
 * an off marker while a flag is disabled, and the markers are synced again each time the panel is
 * shown. Other buttons share an image, return to the title screen or open the save slot list.
 */
using UnityEngine;

public class SettingPanel : Panel 
{
	public GameObject GoTitleButton;
	public GameObject MusicOff;
	public GameObject SoundOff;
	public GameObject VibrationOff;

	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		this.MusicOff.SetActive(!PlayerDatas.Instance.IsEnableMusic);
		this.SoundOff.SetActive(!PlayerDatas.Instance.IsEnableSound);
		this.VibrationOff.SetActive(!PlayerDatas.Instance.IsEnableVibration);
	}

	public void Music()
	{
		PlayerDatas.Instance.IsEnableMusic = !PlayerDatas.Instance.IsEnableMusic;
		this.MusicOff.SetActive(!PlayerDatas.Instance.IsEnableMusic);
	}
	
	public void Sound()
	{
		PlayerDatas.Instance.IsEnableSound = !PlayerDatas.Instance.IsEnableSound;
		this.SoundOff.SetActive(!PlayerDatas.Instance.IsEnableSound);
	}
	
	public void Vibration()
	{
		PlayerDatas.Instance.IsEnableVibration = !PlayerDatas.Instance.IsEnableVibration;
		this.VibrationOff.SetActive(!PlayerDatas.Instance.IsEnableVibration);
	}
	
	public void Share()
	{
		var message = Localize.Format(Strings.LK_SHARE_MESSAGE);
		// The share_image texture is encoded as JPEG and passed as Base64 text; EncodeToJPG needs
		// the texture to be readable.
		var image = Resources.Load<Texture2D>("share_image").EncodeToJPG();
		var data = System.Convert.ToBase64String (image);
		ShareService.Instance.ShowShareView(message, data);
	}
	
	public void GoTitle()
	{
		// While the screen is faded, the callback hides this panel, clears game state and the
		// effect and dustbin children, stops sound effects, calls the memory-warning handler with
		// an empty message, and then shows the startup panel.
		Singleton<GUIGroup>.Instance.Fade(()=>{
			this.gameObject.SetActive(false);
			GameController.Instance.Clear();
			Singleton<EffectController>.Instance.transform.Clear();
			Singleton<DustbinController>.Instance.transform.Clear();
			GameManager.Sound.StopSE();
			Singleton<MemoryWarningReciever>.Instance.DidReceiveMemoryWarning(string.Empty);
			Singleton<GUIGroup>.Instance.ShowStartupPanel();
		});
	}
	
	public void SaveData()
	{
		Persistence.Test();
	}
	
	public void Copyright()
	{
		Application.OpenURL("http://www.studio.example");
	}
	
	public void SaveCurrentDatas()
	{
		// The save list is shown before this panel hides.
		Singleton<GUIGroup>.Instance.ShowSaveDataPanel();
		Hide();
	}
}
