/*
 * The player's inventory and the item in hand, saved under ItemControllerItems (a JSON list of
 * item IDs) and ItemControllerCurrentItem. A change of the inventory posts ITEM_UPDATED; a change
 * of the item in hand posts MSG_ITEM_EQUIP.
 */
using System.Collections.Generic;

public class ItemManager : Singleton<ItemManager>
{
    private List<string> items = new List<string>();
    private string currentItem = string.Empty;

    public List<string> Items
    {
        get { return items; }
    }

    public string CurrentItem
    {
        get { return currentItem; }
        set
        {
            currentItem = value ?? string.Empty;
            Persistence.SetValue(SaveKeys.ItemControllerCurrentItem, currentItem);
            Persistence.Save();
            NotificationCenter.Instance.PostNotification(MSG.ITEM_EQUIP, currentItem);
        }
    }

    public void Load()
    {
        items = Persistence.GetValue<List<string>>(SaveKeys.ItemControllerItems) ?? new List<string>();
        currentItem = Persistence.GetValue<string>(SaveKeys.ItemControllerCurrentItem);
    }

    public bool ContainsItem(string item)
    {
        return items.Contains(item);
    }

    public void OnGetItem(string item)
    {
        if (!items.Contains(item))
        {
            items.Add(item);
        }
        Save();
    }

    public void Remove(string item)
    {
        items.Remove(item);
        if (currentItem == item)
        {
            CurrentItem = string.Empty;
        }
        Save();
    }

    private void Save()
    {
        Persistence.SetValue(SaveKeys.ItemControllerItems, items);
        Persistence.Save();
        NotificationCenter.Instance.PostNotification(MSG.ITEM_UPDATED, null);
    }
}
