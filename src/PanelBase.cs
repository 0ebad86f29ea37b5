/*
 * Base of the panels: where a panel is between shown and hidden.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
    public enum PanelStatus
    {
        Hided,
        Showing,
        Showed,
        Hiding
    }

    public PanelStatus Status { get; set; }
}
