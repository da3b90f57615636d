/*
 * Handles a collectible pickup. When a Player- or Oogie-tagged collider enters its trigger, it
 * raises the matching shared counter in Init, plays feedback on a score display and destroys
 * itself. The cual field picks the kind: 0 is a gift, 1 a candy and 2 a hat change.
 */
using UnityEngine;

public class GetObject : MonoBehaviour {
	public int cual;
	
	private GameObject santapower;
	private GameObject santapuntos;
	private GameObject oogiepuntos;
	private GameObject candyspuntos;
	public AudioClip ping;
	
	void Awake ()
	{
		santapuntos = GameObject.Find("santapuntos");
		oogiepuntos = GameObject.Find("oogiepuntos");
		candyspuntos = GameObject.Find("candyspuntos");
		santapower = GameObject.Find("santapower");
		Debug.Log("power"+santapower.name);
	}
 	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player")
		{
			if (cual == 0){
							Init.numeroRegalosSanta++;
							AudioSource.PlayClipAtPoint(ping, transform.position);
							iTween.ShakeRotation(santapuntos , iTween.Hash("z", 15f, "time", .5f,"delay", 0f, "looptype",  "none"));
							iTween.ShakeScale(santapuntos , iTween.Hash("x", 50f, "y", 50f, "time", .5f,"delay", 0f, "looptype",  "none"));
			}		
			if (cual == 1){
							Init.numeroCandys++;
							AudioSource.PlayClipAtPoint(ping, transform.position);
							
							iTween.ShakeRotation(candyspuntos , iTween.Hash("z", 15f, "time", .5f,"delay", 0f, "looptype",  "none"));
							iTween.ShakeScale(candyspuntos , iTween.Hash("x", 50f, "y", 50f, "time", .5f,"delay", 0f, "looptype",  "none"));
			}
			// Runs on every player pickup, whatever cual is, and trades five candies for a speed
			// boost. For example, a count of 6 leaves 1 and sets supervelocidad to 750.
			if (Init.numeroCandys >= 5){
				Init.numeroCandys -= 5;
				Init.supervelocidad = 750;
				santapower.active = true;
			}
				
			if (cual == 2){
				Init.changeHat = true; 
				AudioSource.PlayClipAtPoint(ping, transform.position);
			}
				
			Destroy(this.gameObject);
		}
		if (other.gameObject.tag == "Oogie")
		{
			if (cual == 0){
					Init.numeroRegalosOogie++;
					iTween.ShakeRotation(oogiepuntos , iTween.Hash("z", 15f, "time", .5f,"delay", 0f, "looptype",  "none"));
					iTween.ShakeScale(oogiepuntos , iTween.Hash("x", 50f, "y", 50f, "time", .5f,"delay", 0f, "looptype",  "none"));
					
					Destroy(this.gameObject);
					// Destroy only takes effect at the end of the frame, so the instance ID read
					// here is still this pickup's own when it is passed to Oogie's AI.
					other.gameObject.GetComponent<OogieboogieIA>().actualizaTarget(gameObject.GetInstanceID());
				}
		}
	}
}
