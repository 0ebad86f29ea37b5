/*
 * A touch starts a water particle burst unless one is already active; the burst shrinks and then
 * switches off.
 */
using UnityEngine;
using System.Collections;

public class ECWaterEvent : ECTouchEvent {

    public ParticleSystem Water;

	public override void Initialize()
	{
        base.Initialize();
		Water.gameObject.SetActive(false);
	}

    public override bool OnTouch()
    {
        base.OnTouch();

		// A touch during a burst only runs the base handler and reports true.
		if(Water.gameObject.activeInHierarchy == false)
        {   
			Water.gameObject.SetActive(true);
			Water.startSize = 4f;
            // The integer Range gives 0 to 99, so values 91 to 99 give a red tint 9% of the time
            // and white otherwise.
            if(Random.Range(0, 100) > 90)
            {
                Water.startColor = new Color(1f, 0f, 0f, 0.3f);
            }
            else
            {
                Water.startColor = new Color(1f, 1f, 1f, 0.3f);
            }

            GameManager.Sound.PlaySE(Sounds.se_water);
			Water.Play();
			StartCoroutine(EventCoroutine());
		}

        return true;
    }

    IEnumerator EventCoroutine()
	{
		yield return new WaitForSeconds(3.5f);

        // Ten steps of 0.4 every 0.2 seconds take the size from 4 to 0 in 2 seconds, so a burst
        // lasts about 5.5 seconds in all.
        for(int i = 0; i < 10; i++)
        {
            Water.startSize -= 0.4f;
            yield return new WaitForSeconds(0.2f);
        }
		Water.Stop();
		Water.gameObject.SetActive(false);
	}
}
