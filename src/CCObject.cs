/*
 * Empty root component; its Start and Update do nothing.
 */
using UnityEngine;

public class CCObject : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
