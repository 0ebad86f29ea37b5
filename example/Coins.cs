// Coins and what lies outside the game: the hint table, and a blank first room so that the game can be entered from the title.
using UnityEngine;

public static partial class FirstScene
{
    // The hints in list order: the first listed from the start, 2 to 25 once their flag is new (2) or seen (4), 26 to 30
    // after the first clear (scene "1_..."); placeholder prices in coins.
    private static void Hints(MasterDatas datas)
    {
        for (int i = 1; i <= 30; i++)
        {
            datas.hintTable.ListDatas.Add(new HintData
            {
                HintID = "LK_HINT_" + i.ToString("D2"),
                Flag = i == 1 || i > 25 ? "" : "hint_" + i.ToString("D2"),
                Scene = i > 25 ? "1_clear" : "",
                Price = i == 1 ? 1 : i <= 25 ? 2 : 3
            });
        }
    }

    // The room a new or continued game starts in, blank, kept only while no built room stands under its path.
    private static void FirstRoom()
    {
        const string path = "scenes/class4f14r";
        if (Resources.Load<ECScene>(path) != null)
            return;
        GameObject prefab = Host.Prefab("class4f14r");
        var room = prefab.AddComponent<ECScene>();
        Add<ECBackgroundLayer>("Background", prefab.transform);
        Add<ECEventLayer>("Events", prefab.transform);
        room.SceneCameraPrefab = Host.Prefab("SceneCamera").AddComponent<Camera>();
        Resources.Add(path, prefab);
    }
}
