/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ECSmartItemBack : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
