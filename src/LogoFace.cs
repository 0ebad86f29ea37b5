/*
 * Flashes a random ghost face over the logo at random intervals. The first flash comes after
 * FaceTime seconds and later ones every 10 to 29 seconds. Each flash sets a random texture and
 * fades alpha up to 0.7 in 0.1 seconds. It then holds until half a second has passed and fades out
 * over 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class LogoFace : MonoBehaviour  
{
	public ECGhostShaderFacilitator GhostShader;
	public float FaceTime = 5;
	public float CurrentTime;
	public Texture[] Textures;
	
	void OnEnable()
	{
		// Re-enabling restarts the countdown and hides the face.
		CurrentTime = 0;
		GhostShader.gameObject.SetActive(false);
	}
    
	void Update() 
	{
		CurrentTime += Time.deltaTime;
		
		if (FaceTime  < CurrentTime)
		{
			CurrentTime = 0;
			// Integer Range excludes its upper bound, giving 10 to 29.
			FaceTime = UnityEngine.Random.Range(10, 30);
			StartCoroutine(FaceCoroutine());
		}
	}
	
	private IEnumerator FaceCoroutine()
	{
		GhostShader.GetComponent<Renderer>().material.SetTexture("_MainTex", Textures[UnityEngine.Random.Range(0, Textures.Length)]);
		GhostShader.SetColor(new Color(1, 1, 1, 0));
		GhostShader.gameObject.SetActive(true);
		
		
		// iTween calls OnUpdateColor by name on this object.
		iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 0.7f), "onupdate", "OnUpdateColor", "time", 0.1));
		
		yield return new WaitForSeconds(0.5f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0.7f), "to", new Color(1, 1, 1, 0), "onupdate", "OnUpdateColor", "time", 0.2));
	}
	
	private void OnUpdateColor(Color color)
	{
		GhostShader.SetColor(color);
	}
}
