/*
 * Debug panel: toggles its Foreground on and off, and Initialize wipes every PlayerPrefs entry
 * then quits.
 */
using UnityEngine;

public class GUIDebugPanel : Panel
{
    public void ShowDebugPanel()
    {
        Foreground.gameObject.SetActive(!Foreground.gameObject.activeInHierarchy);
    }

    public void ItemAdd()
    {
    }


    public void AddDiamond()
    {
    }
    public void AddGolden()
    {
    }

    public void Initialize()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
}
