using UnityEngine;

public class ECToiletBabyDoor : MonoBehaviour {

    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
