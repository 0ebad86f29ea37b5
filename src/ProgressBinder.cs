/*
 * Drives a ProgressBar's Current from a bound integer value.
 */
using UnityEngine;

[RequireComponent(typeof(ProgressBar))]
public class ProgressBinder : DataBinder
{
    private ProgressBar progressBar;

    void Awake()
    {
        progressBar = GetComponent<ProgressBar>();
    }

    protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
    {
        // Unboxing needs the stored value to be exactly an int; a float or null value throws here.
        progressBar.Current = e.GetNewValue<int>();
    }
}
