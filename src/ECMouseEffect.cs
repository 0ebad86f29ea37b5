/*
 * Makes an animal alternate between idling and walking. NewDecision flips the state and resets the
 * timer. Idle picks a wait between minIdle and maxIdle and plays random one-shot idle clips until
 * that time passes and the clip ends. Moving picks a random target inside the Left/Right x and
 * Back/Forward z box and loops a random move clip until within 1 unit. The first decision is
 * always idle.
 */
using System;
using UnityEngine;

public class ECMouseEffect : MonoBehaviour
{
	public Vector3 Left;

	public Vector3 Right;

	public Vector3 Forward;

	public Vector3 Back;

	public Vector3 Home;

	public string[] MoveAnimations;

	public string[] IdleAnimations;

	public Transform animal;

	private float timer;

	private bool idle;

	public float waitTime;

	public float minIdle;

	public float maxIdle;

	public Vector3 currentPosition;

	public Vector3 targetPosition;

	public float MoveSpeed;

	public float RotationSpeed;

	private void RandomIdle()
	{
		// With no idle clips, NewDecision sees idle already true and goes straight to moving.
		if (this.IdleAnimations.Length > 0)
		{
			int index = UnityEngine.Random.Range(0, this.IdleAnimations.Length);
			this.animal.GetComponent<Animation>().CrossFade(this.IdleAnimations[index]);
			// Restarting at time 0 with WrapMode.Once lets isPlaying turn false when the clip
			// ends, which Update polls.
			this.animal.GetComponent<Animation>()[this.IdleAnimations[index]].time = 0f;
			this.animal.GetComponent<Animation>()[this.IdleAnimations[index]].speed = 1f;
			this.animal.GetComponent<Animation>()[this.IdleAnimations[index]].wrapMode = WrapMode.Once;
		}
		else
		{
			this.NewDecision();
		}
	}

	private void Start()
	{
		this.NewDecision();
	}

	private void NewDecision()
	{
		this.timer = 0f;
		if (!this.idle)
		{
			this.idle = true;
			this.waitTime = UnityEngine.Random.Range(this.minIdle, this.maxIdle);
			this.RandomIdle();
		}
		else
		{
			float z = UnityEngine.Random.Range(this.Back.z, this.Forward.z);
			float x = UnityEngine.Random.Range(this.Left.x, this.Right.x);
			// The target keeps the current height, so movement stays horizontal.
			this.targetPosition = new Vector3(x, base.transform.position.y, z);
			int index = UnityEngine.Random.Range(0, this.MoveAnimations.Length);
			this.animal.GetComponent<Animation>().CrossFade(this.MoveAnimations[index]);
			this.animal.GetComponent<Animation>()[this.MoveAnimations[index]].speed = 1f;
			this.animal.GetComponent<Animation>()[this.MoveAnimations[index]].wrapMode = WrapMode.Loop;
			this.idle = false;
		}
	}

	private void Update()
	{
		this.currentPosition = base.transform.position;
		this.timer += Time.deltaTime;
		if (this.idle)
		{
			if (this.timer < this.waitTime)
			{
				if (!this.animal.GetComponent<Animation>().isPlaying)
				{
					this.RandomIdle();
				}
			}
			else if (!this.animal.GetComponent<Animation>().isPlaying)
			{
				this.NewDecision();
			}
		}
		else
		{
			Vector3 direction = (this.targetPosition - base.transform.position).normalized;
			Quaternion to = Quaternion.LookRotation(direction);
			// RotationSpeed is a per-frame lerp fraction and MoveSpeed is units per frame, so both
			// scale with frame rate. Example: MoveSpeed 2 at 60 fps moves 120 units per second.
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, to, this.RotationSpeed);
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.targetPosition, this.MoveSpeed);
			// Arriving within 1 unit switches back to idle.
			if (Vector3.Distance(base.transform.position, this.targetPosition) < 1f)
			{
				this.NewDecision();
			}
		}
	}
}
