/*
 * Shows the detail of one scrap. It clears the old content, optionally adds a darkened background
 * sprite, fills a content item and the title from localization keys built from the scrap ID, and
 * sizes the scroll area to the text.
 */
using UnityEngine;

public class ScrapDetailPanel : Panel 
{
	public tk2dUIScrollableArea ScrollableArea;
	public Transform ContentParent;
	public Transform BackgroundParent;
	public ScrapContent ScrapContentPrefab;
	public tk2dTextMesh Title;
	
	public void Show(ScrapData scrap)
	{
		this.ContentParent.Clear();
		this.BackgroundParent.transform.Clear();

		if(!string.IsNullOrEmpty(scrap.Background))
		{
			// The background is loaded from Resources under scraps/, tinted to a fifth of its
			// brightness, and put on the parent's layer together with its children.
			var sprite = Resources.Load<Sprite>("scraps/" + scrap.Background);
			var sr = new GameObject().AddComponent<SpriteRenderer>();
			sr.sprite = sprite;
			sr.transform.SetParent(this.BackgroundParent.transform);
			sr.transform.localPosition = Vector3.forward;
			sr.color = new Color(0.2f, 0.2f, 0.2f, 1f); // dark
			sr.gameObject.SetLayer(this.BackgroundParent.gameObject.layer, true);
		}
		
		var item = GameManager.Instantiate<ScrapContent>(this.ScrapContentPrefab);
		item.transform.SetParent(this.ContentParent);
		item.transform.localPosition = Vector3.zero;
		// Both keys come from the scrap ID: LK_SCRAP_X gives LK_SCRAP_X_CONTENT and
		// LK_SCRAP_X_TITLE.
		item.Content.text = Localize.Format(scrap.ID + "_CONTENT");
		Title.text = Localize.Format(scrap.ID + "_TITLE");
		// The scroll length is the estimated text height plus a 100-unit margin.
		this.ScrollableArea.ContentLength = item.Content.GetEstimatedMeshBoundsForString(item.Content.text).size.y + 100;
		
		this.Show();
	}
	
	private void Invalid()
	{
		return;
	}
}
