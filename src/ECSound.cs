/*
 * Holds a reference to a sound asset; no behaviour here.
 */
using UnityEngine;

public class ECSound: MonoBehaviour
{
    public Object File;
}
