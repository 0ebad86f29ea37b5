// The master data tables the first scene's MasterDatas holds: the host's data, as the table assets would hold it.
using System.Collections.Generic;
using UnityEngine;

public static partial class FirstScene
{
    public static void Fill(this MasterDatas datas)
    {
        datas.itemTable = ScriptableObject.CreateInstance<ItemTable>();
        datas.hintTable = ScriptableObject.CreateInstance<HintTable>();
        datas.flagTable = ScriptableObject.CreateInstance<FlagTable>();
        datas.markTable = ScriptableObject.CreateInstance<MarkTable>();
        datas.triggerTable = ScriptableObject.CreateInstance<TriggerTable>();
        datas.navigationTable = ScriptableObject.CreateInstance<NavigationTable>();
        datas.scrapTable = ScriptableObject.CreateInstance<ScrapTable>();
        datas.saveTable = ScriptableObject.CreateInstance<SaveTable>();

        Hints(datas);
        for (int i = 1; i <= 20; i++)
            datas.markTable.Datas.Add(new MarkData { ID = "love_mark_" + i.ToString("D2"), Type = "mark" });

        // Kept through a new game: the settings, the clears, the coins and the video count, and the save slots.
        string[,] saves =
        {
            { "IsEnableMusic", "bool", "1" }, { "IsEnableSound", "bool", "1" }, { "IsEnableVibration", "bool", "1" },
            { "GameClearedCount", "int", "0" }, { "IsGameCleared", "bool", "0" }, { "CoinCount", "string", "b" },
            { "MovieCount", "int", "1" }, { "IntervalHealDate", "string", "" }, { "SaveDataPoolKeys", "pool", "" }
        };
        for (int i = 0; i < saves.GetLength(0); i++)
            datas.saveTable.Datas.Add(new SaveData { Flag = saves[i, 0], Type = saves[i, 1], DefaultValue = saves[i, 2] });
    }
}
