/*
 * Component whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class ECChapterController : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
