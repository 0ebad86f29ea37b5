/*
 * Extends the panel's foreground fade callbacks to plain meshes. On every show or hide color
 * update, each MeshFilter under Foreground (inactive ones included) gets the color on all its
 * vertices and on its material's _Color, unless it carries a tk2d sprite or text mesh.
 */
using UnityEngine;

public class UpdateMeshColorPanel : Panel
{
    protected override void OnShowForeColorUpdate(Color color)
    {
        base.OnShowForeColorUpdate(color);
        var mfs = Foreground.GetComponentsInChildren<MeshFilter>(true);
        foreach (var mf in mfs)
        {
            // Only meshes without a tk2d sprite or text mesh are recolored here.
            if (mf.GetComponent<tk2dBaseSprite>() == null &&
                mf.GetComponent<tk2dTextMesh>() == null)
            {
                // The colors array must match the vertex count for the assignment to be accepted.
                // Reading mesh and material gives per-object instances.
                var colors = new Color[mf.mesh.vertices.Length];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = color;
                }
                mf.mesh.colors = colors;
                mf.GetComponent<Renderer>().material.SetColor("_Color", color);
            }
        }
    }

    protected override void OnHideForeColorUpdate(Color color)
    {
        base.OnHideForeColorUpdate(color);
        var mfs = Foreground.GetComponentsInChildren<MeshFilter>(true);
        foreach (var mf in mfs)
        {
            if (mf.GetComponent<tk2dBaseSprite>() == null &&
                mf.GetComponent<tk2dTextMesh>() == null)
            {
                var colors = new Color[mf.mesh.vertices.Length];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = color;
                }
                mf.mesh.colors = colors;
                mf.GetComponent<Renderer>().material.SetColor("_Color", color);
            }
        }
    }
}
