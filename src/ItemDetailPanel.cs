/*
 * Shows a picked-up item's localized name, description and Resources image, plays a pickup sound,
 * and destroys itself once hidden, so each instance is shown only once.
 */
using UnityEngine;

public class ItemDetailPanel : UpdateMeshColorPanel
{
    public MeshRenderer Image;
    public tk2dTextMesh Title;
    public tk2dTextMesh Descript;

    public void Show(string item)
    {
        Title.text = Localize.Format("LK_" + item.ToUpper() + "_NAME");
        Descript.text = Localize.Format("LK_" + item.ToUpper() + "_DESC");
        Image.material.mainTexture = Resources.Load<Texture>("items/" + item);

        GameManager.Sound.PlaySE(Sounds.se_itemget);
        
        Show();
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Destroy(gameObject);
    }

    private void Invalid()
    {        
    }
}
