/*
 * Empty marker component with no members.
 */
using UnityEngine;

public class ECStyles: MonoBehaviour
{
}
