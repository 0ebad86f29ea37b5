/*
 * A bar showing a count.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public int Current { get; set; }
}
