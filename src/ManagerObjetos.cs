/*
 * Populates the level at start by scattering prefabs over the scene objects tagged "Slot". Each
 * placement draws random slot indices until it finds one not already taken, so no two objects
 * share a slot. Gift and candy counts come from Init, extra props depend on Init.level, and one
 * hat is always placed. The slot markers are then destroyed.
 */
using UnityEngine;
using System;

public class ManagerObjetos : MonoBehaviour {

	public GameObject regalo1;
	public GameObject regalo2;
	public GameObject regalo3;
	public GameObject candy;
	public GameObject barril;
	public GameObject grupobarril;
	public GameObject caja;
	public GameObject grupocaja;
	public GameObject bolanieve;
	public GameObject sombrero;
	public GameObject bolos;
	public GameObject skulls;

	int indice=0;
	/// <summary>
	/// Positions of the first, last and middle slot in FindGameObjectsWithTag order, captured
	/// before the slots are destroyed.
	/// </summary>
	public Vector3 rr1,rr2,rr3;
	int[] usados = new int[1000];

	// Use this for initialization
	void Start () {
		int randomV=-1;
		//inicializamos a un valor fuera de rango
		for(int i=0;i<500;i++){
			usados[i]=-77;
		}
		// Each draw below loops until it finds a free slot, so the level's total placements must
		// not exceed slots.Length or the do-while never ends; an empty result makes slots[0]
		// throw.
		GameObject[] slots=GameObject.FindGameObjectsWithTag("Slot");
		rr1=slots[0].transform.position;
		rr2=slots[slots.Length-1].transform.position;
		// Integer division rounds down: with 10 slots, (10-1)/2 picks index 4.
		rr3=slots[(slots.Length-1)/2].transform.position;
		//instanciamos los objetos en posiciones aleatorias
		for(int i=0;i<Init.totalRegalos;i++){
			do{
				randomV=UnityEngine.Random.Range(0,slots.Length);
			}while(usado(randomV)==true);
			// Integer Range excludes the upper bound, so aux is 0, 1 or 2, one value per gift
			// prefab.
			int aux = UnityEngine.Random.Range(0,3);
			if(aux==0)
				Instantiate(regalo1,slots[randomV].transform.position,Quaternion.identity);
			else if(aux==1)
				Instantiate(regalo2,slots[randomV].transform.position,Quaternion.identity);
			else
				Instantiate(regalo3,slots[randomV].transform.position,Quaternion.identity);
		}
		for(int i=0;i<Init.totalCandys;i++){
			do{
				randomV=UnityEngine.Random.Range(0,slots.Length);
			}while(usado(randomV)==true);
			Instantiate(candy,slots[randomV].transform.position,Quaternion.identity);
		}
		if(Init.level == 1 || Init.level == 4){
			for(int i=0;i<20;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Instantiate(caja,slots[randomV].transform.position,Quaternion.identity);
			}
		}
		if(Init.level == 1 || Init.level == 3 || Init.level == 4){
			for(int i=0;i<5;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Vector3 temp = slots[randomV].transform.position;
				// Group prefabs are raised above the slot: boxes by 2 units, barrels by 1.5 and
				// bolos by 14.
				temp.y+=2.0f;
				Instantiate(grupocaja,temp,Quaternion.identity);
			}
		}
		// Added on top of the previous batch, so level 4 gets 10 box groups.
		if(Init.level == 4){
			for(int i=0;i<5;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Vector3 temp = slots[randomV].transform.position;
				temp.y+=2.0f;
				Instantiate(grupocaja,temp,Quaternion.identity);
			}
		}
		if(Init.level == 1 || Init.level == 4){
			for(int i=0;i<20;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Instantiate(barril,slots[randomV].transform.position,Quaternion.identity);
			}
		}
		if(Init.level == 1 || Init.level == 3 || Init.level == 4){
			for(int i=0;i<5;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Vector3 temp = slots[randomV].transform.position;
				temp.y+=1.5f;
				Instantiate(grupobarril,temp,Quaternion.identity);
			}
		}
		if(Init.level == 1){
			for(int i=0;i<15;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Instantiate(bolanieve,slots[randomV].transform.position,Quaternion.identity);
			}
		}
		if(Init.level == 4){
			for(int i=0;i<5;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Instantiate(skulls,slots[randomV].transform.position,Quaternion.identity);
			}
		}
		if(Init.level == 4){
			for(int i=0;i<5;i++){
				do{
					randomV=UnityEngine.Random.Range(0,slots.Length);
				}while(usado(randomV)==true);
				Vector3 temp = slots[randomV].transform.position;
				temp.y+=14.0f;
				Instantiate(bolos,temp,Quaternion.identity);
			}
		}
		// Runs on every level, placing exactly one hat.
		for(int i=0;i<1;i++){
			do{
				randomV=UnityEngine.Random.Range(0,slots.Length);
			}while(usado(randomV)==true);
			Instantiate(sombrero,slots[randomV].transform.position,Quaternion.identity);
		}

		//cuando se han puesto todos, los slots deben destruirse
		for(int i=0;i<slots.Length;i++){
		    Destroy(slots[i]);
		} 
	}

	/// <summary>
	/// Checks and claims in one call: returns true if valor is already recorded, otherwise appends
	/// it and returns false, so false means the caller now holds that slot.
	/// </summary>
	bool usado(int valor){
		for(int i=0;i<indice;i++){
			if(usados[i]==valor)return true;
		}
		//si no estaba en usados
		usados[indice]=valor;
		indice++;
		return false;
	}

}
