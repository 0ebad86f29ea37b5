/*
 * Holds blend, anti-alias and animation settings; Unity requires an Image alongside.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class CCSprite : CCNode
{
    public GLenum[] BlendFunc;

    public bool AntiAlias;

    public CCAnimation Animation;
}
