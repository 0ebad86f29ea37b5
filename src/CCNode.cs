/*
 * Empty base node; its Start and Update do nothing.
 */
using UnityEngine;

public class CCNode : CCObject
{
    void Start()
    {
    }

    void Update()
    {
    }
}
