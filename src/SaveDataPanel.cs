/*
 * Lists save slots from the comma-separated SaveDataPoolKeys preference, one SaveDataItem per key,
 * and sizes the scroll area to fit. Format runs on each showing, after NewGame, and when an item
 * deletes its slot.
 */
using UnityEngine;
using System.Linq;

public class SaveDataPanel : Panel
{
	public Transform ItemParent;
	public SaveDataItem SaveDataItemPrefab;
	public tk2dUIScrollableArea ScrollableArea;
	public int ContentHeight;
	
	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		this.Format();
	}
	
	public void Format()
	{
		this.ItemParent.Clear();
		
		var count = 0;
		var keysRecord = PlayerPrefs.GetString("SaveDataPoolKeys");
		if(!string.IsNullOrEmpty(keysRecord))
		{
			var keys = keysRecord.Split(',').ToList();
			// The key list is reversed so that the last key in the record appears at the top.
			keys.Reverse();
			foreach(var key in keys)
			{
				var item = GameManager.Instantiate<SaveDataItem>(this.SaveDataItemPrefab);
				item.transform.parent = this.ItemParent;
				item.Initialize(key);
				// Rows stack downward by ContentHeight; with 80, the third row sits at y -160, and
				// three rows give a content length of 240.
				item.transform.localPosition = new Vector3(0, count * -this.ContentHeight, 0);
				count ++;
			}
		}
		
		ScrollableArea.ContentLength = count * this.ContentHeight;
	}
	
	private void NewGame()
	{
		var sceneName = Singleton<Navigation>.Instance.CurrentScene;
		var now = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		Persistence.SaveCurrentDatas(Persistence.GenerateSaveDatakey(), sceneName + "," + now);
		// Preferences are written out before the key list is read back by Format.
		PlayerPrefs.Save();
		
		this.Format();
	}
}
