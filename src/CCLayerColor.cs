/*
 * Empty node subclass; Unity adds a Canvas and an Image alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class CCLayerColor : CCNode
{
}
