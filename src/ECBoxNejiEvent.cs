/*
 * Touching the screw works only while item_driver is the current item. Otherwise it shows a
 * message and returns false.
 */
using UnityEngine;

public class ECBoxNejiEvent : ECTouchEvent
{
    public Class3f22PictureDetailEventData Detail;
    public SpriteRenderer Sprite;
    public int Index;

    public override bool OnTouch()
    {
        if(Singleton<ItemManager>.Instance.CurrentItem != "item_driver")
        {
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_CLASS22_NEJI);
            return false;
        }

        Detail.OnTouchNeji(Index);
        return true;
    }
}
