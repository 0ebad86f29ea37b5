/*
 * Component whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class ECItemEventData : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
