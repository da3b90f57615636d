using UnityEngine;

public class GlowGeneratorPosition : MonoBehaviour{
	// Posiciona los destellos en el centro de la camara

	void Update (){
		transform.position = Camera.main.transform.position;
		
		transform.forward = Camera.main.transform.forward;
		
		transform.up = Camera.main.transform.up;
		transform.right = Camera.main.transform.right;
		
		// The glow sits 50 units in front of the camera and then turns to face it.
		transform.Translate(0,0,50);
		transform.LookAt(Camera.main.transform.position);
	}
}
