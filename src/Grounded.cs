/*
 * Relays a trigger foot sensor's contact state to its parent character. Start uses the parent's
 * name to pick either a player Fisica or an AI FisicaIA, along with its Animator. The trigger
 * callbacks then set grounded and the Ground animator flag.
 */
using UnityEngine;

public class Grounded : MonoBehaviour {
private Fisica player;
protected Animator animator;

private FisicaIA playerIA;
/// <summary>
/// Selects whether playerIA or player receives setGrounded; a parent with none of the five names
/// leaves both unset.
/// </summary>
private bool esIA;

	void Start() {
		esIA = false;
	
		 if (transform.parent.name == "Santa claus"){
			player = GameObject.Find("/Santa claus").GetComponent(typeof(Fisica)) as Fisica;
			animator = GameObject.Find("/Santa claus").GetComponent<Animator>();
		}
		if (transform.parent.name == "OogieBoogie"){
			player = GameObject.Find("/OogieBoogie").GetComponent(typeof(Fisica)) as Fisica;
			animator = GameObject.Find("/OogieBoogie").GetComponent<Animator>();
		}
		if (transform.parent.name == "Leprechaun"){
			player = GameObject.Find("/Leprechaun").GetComponent(typeof(Fisica)) as Fisica;
			animator = GameObject.Find("/Leprechaun").GetComponent<Animator>();
		}
		if (transform.parent.name == "LeprechaunIA"){
			esIA = true;
			playerIA = GameObject.Find("/LeprechaunIA").GetComponent(typeof(FisicaIA)) as FisicaIA;
			animator = GameObject.Find("/LeprechaunIA").GetComponent<Animator>();
		}
		if (transform.parent.name == "OogieBoogieIA"){
			esIA = true;
			playerIA = GameObject.Find("/OogieBoogieIA").GetComponent(typeof(FisicaIA)) as FisicaIA;
			animator = GameObject.Find("/OogieBoogieIA").GetComponent<Animator>();
		}
		
		Physics.IgnoreCollision(transform.parent.collider, collider);
	}
	
	/// <summary>
	/// Stay sets grounded again on every physics step while anything overlaps, so an Exit from one
	/// of two touching colliders is undone on the next step.
	/// </summary>
	void OnTriggerStay(Collider coll){ // por duda no usamos .enter sino stay
		if (esIA) playerIA.setGrounded(true);
		else      player.setGrounded(true);
		
		animator.SetBool("Ground",true);
	}
	
	void OnTriggerExit(Collider coll){
		if (esIA) playerIA.setGrounded(false);
		else      player.setGrounded(false);
		animator.SetBool("Ground",false);
	}
}
