/*
 * Component whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class ECEventStyle : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
