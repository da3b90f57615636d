/*
 * Moves any Player, Oogie or Leprechaun tagged object that enters its trigger to the Teleport
 * Ring's position.
 */
using UnityEngine;

public class Lago : MonoBehaviour {
	
	GameObject Teleport;
	void Start () {
		Teleport = GameObject.Find("Teleport Ring");
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Oogie" || other.gameObject.tag == "Leprechaun")
		{
			other.transform.position = Teleport.transform.position;
		}
	}
}
