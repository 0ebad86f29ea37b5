/*
 * Moves the object by Direction per second each frame. It destroys the object once CurrentLift,
 * the accumulated time, exceeds Lift.
 */
using System;
using UnityEngine;

public class ECGhostMouse : MonoBehaviour
{
	public Vector3 Direction;

	public float Lift;

	public float CurrentLift;

	public Animation anim;

	public void Run()
	{
		this.anim.CrossFade("Run");
	}

	private void Update()
	{
		this.CurrentLift += Time.deltaTime;
		if (this.CurrentLift > this.Lift)
		{
			// Destroy takes effect at frame end, so the move below still runs this frame.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		Vector3 step = this.Direction * Time.deltaTime;
		base.transform.LookAt(step * -1f);
		base.transform.position += step;
	}
}
