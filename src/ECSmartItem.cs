/*
 * Each frame runs the shared tap test through the UI camera with no hit callback; it is ignored
 * while locked or while a hint button shows.
 */
using UnityEngine;

public class ECSmartItem : ItemImage
{
    public ECSmartItemFore Foreground;

    public ECSmartItemBack Background;

    protected virtual void Update()
    {
        ECScene.CheckEventHint(
            GameManager.Display.UICamera,
            GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUIButton,
            null
        );
    }
}
