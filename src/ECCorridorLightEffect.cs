/*
 * Flickers a light at random intervals. Awake hides the light, and Start turns the object 90
 * degrees about y when its world z is past 2500. An endless coroutine then waits 10 to 59 s and,
 * if the camera is within 1000 units, shows the ghost with a 20% chance and blinks the light 3 to
 * 6 times.
 */
using UnityEngine;
using System.Collections;

public class ECCorridorLightEffect : MonoBehaviour {

	public GameObject LightObject;
	public GameObject GhostObject;

	private void Awake()
	{
		LightObject.gameObject.SetActive(false);
	}

	private void Start()
	{
		if(this.transform.position.z > 2500)
		{
			this.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
		
		StartCoroutine(LightCoroutine());
	}

	private IEnumerator LightCoroutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(10, 60));
		
			if(Vector3.Distance(this.transform.position, GameController.Instance.CurrentScene.SceneCamera.transform.position) < 1000f)
			{			
				// Range(0, 100) yields 0 to 99, so 0 to 19 gives 20%. The ghost keeps this state
				// until the next flicker.
				GhostObject.SetActive(Random.Range(0, 100) < 20);
				int loopCount = Random.Range(3, 7);
				for(int i = 0; i < loopCount; i++)
				{
					LightObject.gameObject.SetActive(true);
				
					// Each on phase and off phase lasts between 0.05 and 0.2 s.
					yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
				
					LightObject.gameObject.SetActive(false);
				
					yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
				}
			}
		}
	}
}
