/*
 * Panel holding a title text mesh, and escape does nothing here.
 */
using UnityEngine;

public class TitlePanel : Panel
{
    public tk2dTextMesh Title;

    protected override void OnEscape()
    {
    }
}
