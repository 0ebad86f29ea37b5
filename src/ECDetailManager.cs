/*
 * Component whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class ECDetailManager : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
