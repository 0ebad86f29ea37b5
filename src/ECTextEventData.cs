/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ECTextEventData : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
