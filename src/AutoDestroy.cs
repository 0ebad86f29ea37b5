using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	//	파괴 조건 시간
	public float LifeTime;
	
//* ------------------ function ------------------ *//
	private void Start()
	{
		Destroy(gameObject, LifeTime);
	}
}
