/*
 * Drives the leprechaun AI as a small state machine that steers its FisicaIA through target. While
 * Santa has gifts it walks to Santa, takes one and carries it to Oogie, adding it to Oogie's
 * count; otherwise it wanders. Init.changeHat swaps the Santa and Oogie references until the next
 * delivery.
 */
using UnityEngine;

public class LeprechaunIA : MonoBehaviour {
	private FisicaIA fisica;
    /// <summary>
    /// Frames left to pause after a delivery; while it is positive, Update does nothing else.
    /// </summary>
    private int contador;
	/// <summary>
	/// True while wandering with nothing to fetch, false while heading to Santa or Oogie.
	/// </summary>
	private bool sindestino = true;
	
	GameObject Santa;
	GameObject Oogie;
	GameObject regalo;
	bool llevaRegalo;
	
	GameObject dondeir;
	GameObject sombrero;
	ManagerObjetos managerobjs;
	
	void Start()
	{
		fisica = (FisicaIA)GetComponent(typeof(FisicaIA));
		Santa = GameObject.Find("/Santa claus");
		Oogie = GameObject.Find("/OogieBoogieIA");
		regalo = GameObject.Find("/LeprechaunIA/regalo");
		
		dondeir = GameObject.Find("/dondeir");
		
		managerobjs = GameObject.Find("ManagerObjetos").GetComponent<ManagerObjetos> ();
		sombrero = GameObject.Find("sombrero");
		sombrero.active = false;
		
		llevaRegalo = false;
		regalo.SetActive(false);
		sindestino = true;
		actualizaTarget();
	}
	
	void Update () {
        if (contador > 0)
        {
            contador -= 1;
            return;
        }
		if (Init.acabado)
			return;
		
		//cambiar sombrero a sobrecarga
		if (Init.changeHat){
			Init.changeHat = false;
			Init.cambiados = true;
			sombrero.active = true;
			GameObject tmp = Santa;
			Santa = Oogie;
			Oogie = tmp;
			actualizaTarget();	
		}
		
		if (fisica.target == null)
			actualizaTarget();
		
		if (sindestino){
			//Si no le queda regalo sale a lo loco
			if (Init.cambiados){
				if (Init.numeroRegalosOogie > 0){
					actualizaTarget();}
				}
			else{
				if (Init.numeroRegalosSanta > 0){
					actualizaTarget();	}
				}
				// A squared distance below 2 means within about 1.4 units, which counts as
				// reaching the wander point.
				if (Vector3.SqrMagnitude(transform.position - fisica.target.position) < 2){
					actualizaTarget();
				}
			
		}else
		if (llevaRegalo){
			//Se lo llevo a Oogie
			if (Vector3.SqrMagnitude(transform.position - Oogie.transform.position) < 2){
				llevaRegalo = false;
				regalo.SetActive(false);
				// A delivery made while swapped credits Santa's count, ends the swap and swaps the
				// references back, then pauses for 90 frames instead of 50.
				if (Init.cambiados){
					Init.numeroRegalosSanta++;
					Init.cambiados = false;
					sombrero.active = false;
					GameObject tmp = Santa;
					Santa = Oogie;
					Oogie = tmp;
					actualizaTarget();
					
					contador = 90; //Control para ver si llega descansado
					
				}else{
					Init.numeroRegalosOogie++;
					contador = 50; //Control para ver si llega descansado
				}
				
				actualizaTarget();
			}
		}else
		if (Vector3.SqrMagnitude(transform.position - Santa.transform.position) < 2){
			//Cogio el regalo a Santa
			llevaRegalo = true;
			regalo.SetActive(true);
			if (Init.cambiados)
				Init.numeroRegalosOogie--;
			else
				Init.numeroRegalosSanta--;
			actualizaTarget();
		}	
	}
	
	public void actualizaTarget()
	{
		//Si lleva regalo a Oogie
		if (llevaRegalo){
			fisica.target = Oogie.transform;
			sindestino = false;
		}else
		//Si llevan reglas intercambiadas y tiene regalos
		if (Init.cambiados){
			if (Init.numeroRegalosOogie  > 0){
				fisica.target = Santa.transform;
				sindestino = false;
			}else{
				sindestino = true;
				// In swapped mode it wanders to a random point in a 40 by 40 square at height 2.
				// Normal mode picks one of three points from ManagerObjetos.
				dondeir.transform.position = new Vector3(Random.Range(-20,20),2,Random.Range(-20,20));
				fisica.target = dondeir.transform;}
			
		}else{
			if (Init.numeroRegalosSanta > 0){
				fisica.target = Santa.transform;
				sindestino = false;
			}else{
				sindestino = true;
				int numero = Random.Range(0,3);
				if (numero == 0)
				dondeir.transform.position = managerobjs.rr1;
				if (numero == 1)
				dondeir.transform.position = managerobjs.rr2;
				if (numero == 2)
				dondeir.transform.position = managerobjs.rr3;
				fisica.target = dondeir.transform;
			}
		}
	}
}
