/*
 * Shows a bound value as text on a tk2dTextMesh, optionally through a composite format string.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class LabelBinder : DataBinder
{
    private tk2dTextMesh label;

    public string Format;
    public string SourceTag;

    private void Awake()
    {
        label = GetComponent<tk2dTextMesh>();
        // Awake runs before DataBinder.Start subscribes, so a source found here by tag is ready in
        // time when none was assigned in the inspector.
        if (Source == null)
        {
            Source = GameObject.FindGameObjectWithTag(SourceTag).GetComponent<RuntimeData>();
        }
    }

    protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(Format))
        {
            label.text = Convert.ToString(e.NewValue);
        }
        else
        {
            // Format gets the value as text in {0}, so Format Score: {0} with 42 shows Score: 42.
            // A null value becomes an empty string.
            label.text = string.Format(Format, Convert.ToString(e.NewValue));
        }
    }
}
