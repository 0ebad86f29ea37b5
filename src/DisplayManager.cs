/*
 * The display: the camera that draws the user interface.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour
{
    public Camera UICamera;
}
