/*
 * Shows one save slot row and acts on it. Initialize reads the creation time from fixed character
 * positions in the key, then reads the slot's stored text from PlayerPrefs to show the room and
 * time of the last save. The private delete, save, show and load methods all work on the same
 * SaveKey, and delete rebuilds the whole list through SaveDataPanel.Format.
 */
using UnityEngine;
using System.Linq;

public class SaveDataItem : MonoBehaviour 
{
	public tk2dTextMesh Title;
	public tk2dTextMesh LastSaveTime;
	public string SaveKey;
	public GameObject IsUsing;
	
	public void Initialize(string key)
	{
		// The key needs at least 21 characters; positions 7 to 20 are read as a four-digit year,
		// then two digits each for month, day, hour, minute and second. A shorter key throws.
		var date = key.Substring(7, 4) + "-" + key.Substring(11, 2) + "-" + key.Substring(13, 2) + " " + key.Substring(15, 2) + ":" + key.Substring(17, 2) + ":" + key.Substring(19, 2);
		this.SaveKey = key;
		this.Title.text = Localize.Format(Strings.LK_CREATE_TIME) + date;
		this.LastSaveTime.text = string.Empty;
		var savedata = PlayerPrefs.GetString(this.SaveKey);
		if(!string.IsNullOrEmpty(savedata))
		{
			var datas = savedata.Split('\n');
			// Only the last line of the stored text is checked; it must begin with the
			// sLastSaveTime field, field 1 names the room and field 2 is shown as the time.
			var records = datas[datas.Length - 1].Split(',');
			if(records[0] == "sLastSaveTime")
			{
				var roomNameKey = "LK_RN_" + records[1].ToUpper();
				// The localization key is built from the upper-cased room name; if no Strings
				// member has that name, _SAVE is appended, e.g. hall gives LK_RN_HALL, otherwise
				// LK_RN_HALL_SAVE.
				var strings = System.Enum.GetNames(typeof(Strings)).ToList();
				if(!strings.Contains(roomNameKey))
					roomNameKey += "_SAVE";
				
				this.LastSaveTime.text = Localize.Format(roomNameKey) + "\n" + records[2];
			}
		}
		// The in-use marker shows only when this key equals the stored CurrentSaveDataKey.
		this.IsUsing.SetActive(PlayerPrefs.GetString("CurrentSaveDataKey") == this.SaveKey);
	}
	
	private void DeleteGameData()
	{
		Persistence.DeleteSaveData(this.SaveKey);
		Singleton<GUIGroup>.Instance.SaveData.Format();
	}
	
	private void SaveGameData()
	{
		var sceneName = Singleton<Navigation>.Instance.CurrentScene;
		var now = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		Persistence.SaveCurrentDatas(this.SaveKey, sceneName + "," + now);
	}
	
	private void ShowGameData()
	{
		var gameData = PlayerPrefs.GetString(this.SaveKey);
		Debug.Log(gameData);
	}
	
	private void LoadGameData()
	{
		Singleton<GUIGroup>.Instance.Fade(()=>{
			Singleton<GUIGroup>.Instance.Startup.gameObject.SetActive(false);
			Singleton<GUIGroup>.Instance.SaveData.gameObject.SetActive(false);
			
			Persistence.LoadSaveData(this.SaveKey);
			GameController.Instance.LoadGameData();
			
			// A loaded slot without game data shows the attention panel instead of a scene.
			if(!PlayerDatas.Instance.IsHasGameData)
				Singleton<GUIGroup>.Instance.ShowAttentionPanel();
			else
				GameController.Instance.LoadScene(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
		});
	}
}
