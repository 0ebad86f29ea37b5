/*
 * The bag: lists the items the player holds as ItemButtons under ItemParent, the item in hand
 * selected. Selecting one puts it in hand (ItemManager.CurrentItem) and shows it with Image, or,
 * when its ItemData is Smart, with its ECSmartItem: the one of SmartItems named after the item.
 */
using UnityEngine;

public class BagPanel : Panel
{
    public Transform ItemParent;
    public ItemButton ItemButtonPrefab;
    public ItemImage Image;
    public ECSmartItem[] SmartItems;
    public int Columns = 4;
    public float Space = 140f;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        ItemParent.Clear();
        var items = Singleton<ItemManager>.Instance.Items;
        for (int i = 0; i < items.Count; i++)
        {
            var button = Instantiate(ItemButtonPrefab);
            button.transform.SetParent(ItemParent);
            button.transform.localPosition = new Vector3(i % Columns * Space, i / Columns * -Space, 0f);
            button.name = items[i];
            button.Name = items[i];
            button.Sprite.material.mainTexture = Resources.Load<Texture>("items/" + items[i]);
            button.Selected = items[i] == Singleton<ItemManager>.Instance.CurrentItem;
        }
        ShowItem(Singleton<ItemManager>.Instance.CurrentItem);
    }

    private void Select(ItemButton button)
    {
        foreach (var item in ItemParent.GetComponentsInChildren<ItemButton>())
        {
            item.Selected = item == button;
        }
        Singleton<ItemManager>.Instance.CurrentItem = button.Name;
        ShowItem(button.Name);
    }

    private void ShowItem(string item)
    {
        ItemData data;
        bool held = !string.IsNullOrEmpty(item);
        bool smart = held && MasterDatas.Items.TryGetValue(item, out data) && data.Smart;
        Image.gameObject.SetActive(held && !smart);
        if (held && !smart)
        {
            Image.Initialize(item);
        }
        foreach (var smartItem in SmartItems)
        {
            smartItem.gameObject.SetActive(smart && smartItem.name == item);
            if (smart && smartItem.name == item)
            {
                smartItem.Initialize(item);
            }
        }
    }
}
