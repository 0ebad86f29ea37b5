/*
 * Empty node subclass; its Start and Update do nothing.
 */
using UnityEngine;

public class CCScene : CCNode
{
    void Start()
    {
    }

    void Update()
    {
    }
}
