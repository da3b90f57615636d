/*
 * Every frame, copies one Init counter into this object's UILabel: cual 0 shows Santa's gifts, 1
 * candies, 2 Oogie's gifts.
 */
using UnityEngine;

public class Marcadores : MonoBehaviour {
	public int cual;

	// Update is called once per frame
	void Update () {
		if(cual == 0){
			GetComponent<UILabel>().text = Init.numeroRegalosSanta.ToString();
		}
		if(cual == 1){
			GetComponent<UILabel>().text = Init.numeroCandys.ToString();
		}
		if(cual == 2){
			GetComponent<UILabel>().text = Init.numeroRegalosOogie.ToString();
		}
	}
}
