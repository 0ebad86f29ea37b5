/*
 * Downloads a URL in a coroutine, logging progress each frame and abandoning the request when
 * progress stalls longer than TimeOut seconds.
 */
using System.Collections;
using UnityEngine;

public class WWWex : MonoBehaviour
{
    public float TimeOut;
	
	private IEnumerator RequestPost(string URL)
	{
		float time = 0f;
		float progress = 0f;
		WWW www = new WWW(URL);
		while (!www.isDone && www.error == null)
		{
			// The stall timer resets whenever progress moves and otherwise grows by scaled frame
			// time. With TimeOut 10, the request stops after just over 10 seconds at one progress
			// value, not after 10 seconds in total.
			if (www.progress != progress)
			{
				time= 0f;
				progress = www.progress;
			}
			else
            {
				time += Time.deltaTime;
			}
			Debug.Log("www progress:" + Mathf.RoundToInt(www.progress * 100) + "%");
			if (time > TimeOut)
			{
				Debug.LogError("www timeout occured:"+time);
                www.Dispose();
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		if (www.error != null)
		{
			Debug.LogError("www error:" + www.error);
            www.Dispose();
			yield break;
		}
		Debug.Log("www done:" + www.size);
		www.Dispose();
	}
	private void WWWErrorAction(WWW www)
	{
		www.Dispose();
	}
}
