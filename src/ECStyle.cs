/*
 * Holds an ECEventStatus value; no behaviour here.
 */
using UnityEngine;

public class ECStyle : MonoBehaviour
{
    public ECEventStatus Status;
}
