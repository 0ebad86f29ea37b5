// Coins and what lies outside the game: the hint table.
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
}
