/*
 * Notification names passed to NotificationCenter. Posters and observers must use the same
 * constant, and each string is distinct. The class holds only these constants.
 */
using UnityEngine;

public class MSG : MonoBehaviour
{
    /// <summary>
    /// The payload is a text key string, posted by ECTextEvent and by ECScene for light-mask taps.
    /// </summary>
    public const string TEXT_EVENT = "MSG_TEXT_EVENT";

    public const string DETAIL_EVENT = "MSG_DETAIL_EVENT";

    public const string CHANGE_SCENE = "CHANGE_SCENE";

    public const string GET_ITEM = "MSG_GET_ITEM";

    public const string GET_MARK = "MSG_GET_MARK";

    /// <summary>
    /// The payload is the scrap flag name from ECScrapEvent.
    /// </summary>
    public const string GET_SCRAP = "MSG_GET_SCRAP";

    public const string DEMOUNT_ITEM = "MSG_DEMOUNT_ITEM";

    public const string GET_COIN = "MSG_GET_COIN";

    public const string UPDATE_COIN = "MSG_UPDATE_COIN";

    public const string SUBLAYER_OPEN = "MSG_SUBLAYER_OPEN";

    public const string SUBLAYER_CLOSE = "MSG_SUBLAYER_CLOSE";

    public const string GOTO_SCENE = "MSG_GOTO_SCENE";

    public const string GOTO_DETAIL = "MSG_GOTO_DETAIL";

    public const string SMART_ITEM_GOTO_DETAIL = "MSG_SMART_ITEM_GOTO_DETAIL";

    public const string FLAG_UPDATED = "MSG_FLAG_UPDATED";

    /// <summary>
    /// ECSilverlightEvent observes this and reads the flashlight state from PlayerDatas, not from
    /// the payload.
    /// </summary>
    public const string FLASHLIGHT_UPDATED = "MSG_FLASHLIGHT_UPDATED";

    public const string ITEM_COMBINE = "MSG_ITEM_COMBINE";

    public const string ITEM_DISMANTLE = "MSG_ITEM_DISMANTLE";

    public const string ITEM_EQUIP = "MSG_ITEM_EQUIP";

    public const string ITEM_UPDATED = "ITEM_UPDATED";

    public const string SETTING_UPDATED = "SETTING_UPDATED";

    public const string SCENE_CAMERA_ROTATING = "SCENE_CAMERA_ROTATING";

    public const string SCENE_CAMERA_ROTATED = "SCENE_CAMERA_ROTATED";

    public const string SCENE_CAMERA_MOVED = "SCENE_CAMERA_MOVED";

    /// <summary>
    /// The payload is the tap position in UI-camera world space.
    /// </summary>
    public const string SCENE_TAPED = "SCENE_TAPED";

    public const string CLOSE_DETAIL = "CLOSE_DETAIL";

    public const string CLOSE_BAG = "CLOSE_BAG";
}
