// The close-up view (DetailPanel) and the rooms holding the close-ups and puzzles.
using UnityEngine;

public static partial class FirstScene
{
    private static void CloseUps()
    {
        Transform events;
        Room("photoroom", "bgm_class", 1440f, 1280f, out events);
        Room("class3f22r", "bgm_class", 1440f, 1280f, out events);
    }

    private static DetailPanel Detail(Transform parent)
    {
        var panel = Panel<DetailPanel>("DetailPanel", parent, -200f);
        Button("Close", panel.Foreground, 300f, 560f, panel.gameObject, "Hide", 100f, 100f);
        return panel;
    }
}
