/*
 * Lists every scrap in MasterDatas.Scraps as a ScrapItem row and opens ScrapDetailPanel for the
 * row chosen. One scrap ID also gets a love mark sprite and a current/total mark counter built at
 * runtime. The counter is cloned from the row's Title text mesh, so it keeps that mesh's font and
 * settings.
 */
using UnityEngine;

public class ScrapPanel : Panel 
{
	public Transform ItemParent;
	public ScrapItem ScrapItemPrefab;
	public Sprite LoveMark;
	public ScrapDetailPanel Detail;
	public tk2dUIScrollableArea ScrollableArea;
	
	protected override void OnEscape()
	{
		// Escape is ignored while the detail panel is open, so only the detail panel reacts to it.
		if(!this.Detail.gameObject.activeInHierarchy)
			base.OnEscape();
	}
	
	protected override void OnPanelShowing()
	{
		base.OnPanelShowing ();
		this.ItemParent.Clear();
		var count = 0;
		foreach(var scrap in MasterDatas.Scraps)
		{
			var item = GameManager.Instantiate<ScrapItem>(this.ScrapItemPrefab);
			item.transform.parent = this.ItemParent;
			// The extra mark objects are added to the row before Initialize is called on it.
			if(scrap.ID == "LK_SCRAP_AIAIKASA")
			{
				var sr = new GameObject().AddComponent<SpriteRenderer>();
				sr.name = "lovemark";
				sr.sprite = this.LoveMark;
				sr.transform.SetParent(item.transform);
				// The sprite sits at x 130 and z -1, in front of the row, tilted to 330 degrees
				// and scaled to 0.45.
				sr.transform.localPosition = new Vector3(130, 0, -1);
				sr.gameObject.SetLayer(item.gameObject.layer);
				sr.transform.localEulerAngles = new Vector3(0, 0, 330);
				sr.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
				
				var tm = GameManager.Instantiate<tk2dTextMesh>(item.Title);
				tm.name = "lovemarkCount";
				tm.anchor = TextAnchor.MiddleCenter;
				tm.transform.SetParent(item.transform);
				tm.transform.localPosition = new Vector3(170, -20, -1);
				tm.gameObject.SetLayer(item.gameObject.layer);
				tm.scale = new Vector3(0.4f, 0.4f, 1);
				tm.text = PlayerDatas.GetCurrentMarkCount() + "/" + PlayerDatas.GetTotalMarkCount();
				// Commit rebuilds the text mesh so the new text, anchor and scale show.
				tm.Commit();
			}
			item.Initialize(scrap);
			// Rows are a fixed 100 units tall: five scraps span y 0 to -400 and give a content
			// length of 500.
			item.transform.localPosition = new Vector3(0, count * -100, 0);
			count ++;
		}
		
		ScrollableArea.ContentLength = 100 * count;
	}
	
	public void ShowNote(ScrapItem item)
	{
		this.Detail.Show(item.Data);
	}
}
