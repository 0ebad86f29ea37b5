/*
 * Gives static access to the game's master data tables. Each property reads the matching table
 * field on the singleton Instance on every call and returns that table's collection, so all
 * callers share the same lists and dictionaries. Hints is the only one read through ListDatas.
 */
using System.Collections.Generic;

public class MasterDatas : Singleton<MasterDatas>
{
    public static Dictionary<string, ItemData> Items
    {
        get { return Instance.itemTable.Datas; }
    }
    public static List<HintData> Hints
    {
        get { return Instance.hintTable.ListDatas; }
    }
    public static List<FlagData> Flags
    {
        get { return Instance.flagTable.Datas; }
    }

    public static List<MarkData> Marks
    {
        get { return Instance.markTable.Datas; }
    }

    public static Dictionary<string, List<TriggerData>> Triggers
    {
        get { return Instance.triggerTable.Datas; }
    }

    public static List<FloorData> Floors
    {
        get { return Instance.floorTable.Datas; }
    }

    public static Dictionary<string, List<NavigationData>> Navigations
    {
        get { return Instance.navigationTable.Datas; }
    }

    public static List<ScrapData> Scraps
    {
        get { return Instance.scrapTable.Datas; }
    }

    public static List<SaveData> Saves
    {
        get { return Instance.saveTable.Datas; }
    }

    public ItemTable itemTable;
    public HintTable hintTable;
    public FlagTable flagTable;
    public MarkTable markTable;
    public TriggerTable triggerTable;
    /// <summary>
    /// floorTable is the only table given a value here; each other field must be assigned before
    /// its property is read, or that read throws a NullReferenceException.
    /// </summary>
    public FloorTable floorTable = new FloorTable();
    public NavigationTable navigationTable;
    public ScrapTable scrapTable;
    public SaveTable saveTable;
}
