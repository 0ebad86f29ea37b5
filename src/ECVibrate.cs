/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ECVibrate: MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
