/*
 * Base for scares: Play does nothing here, and subclasses such as HorrorFade override it.
 */
using UnityEngine;

public class HorrorProduction : MonoBehaviour
{
	public virtual void Play()
	{
	}
}
