using UnityEngine;

public class CoinsMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update (){
	// Turns 20 degrees about Y each frame, so 60 fps gives 1200 per second.
	transform.Rotate(0, -20 , 0);
	}

}
