/*
 * Casts a ray forward every frame and plays any HorrorProduction found on a trigger collider it
 * hits.
 */
using UnityEngine;

public class HorrorProductionRay : MonoBehaviour
{
	public float Distance;
	public LayerMask CastLayer;
	
	void Update()
	{
		RaycastHit hit;

		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Distance, CastLayer.value))
		{
			if (hit.collider.isTrigger)
			{
				HorrorProduction horro = hit.collider.GetComponent<HorrorProduction>();
				// The collider is disabled on the first hit, whether or not it carries a
				// production, so each trigger fires once until it is re-enabled.
				hit.collider.enabled = false;
				
				if (horro != null)
				{
					horro.Play();
				}
			}
		}
	}
}
