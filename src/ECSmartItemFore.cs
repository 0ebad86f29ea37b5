/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ECSmartItemFore : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
