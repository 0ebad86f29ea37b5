/*
 * Empty node subclass; its Start and Update do nothing.
 */
using UnityEngine;

public class CCLayer : CCNode
{
    void Start()
    {
    }

    void Update()
    {
    }
}
