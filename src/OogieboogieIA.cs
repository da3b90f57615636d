using UnityEngine;

public class OogieboogieIA : MonoBehaviour {
	private FisicaIA fisica;
	
	void Start()
	{
		fisica = (FisicaIA)GetComponent(typeof(FisicaIA));
		actualizaTarget(0);
	}
	
	void Update () {
		//Si le quitaron el regalo o no quedaba ninguno busca otro
		if (fisica.target == null || fisica.target == transform)
			actualizaTarget(0);
	}
	
	/// <summary>
	/// Targets the nearest present left, skipping the one whose instance ID is cogido: it is
	/// destroyed only at the end of the frame. With none left Oogie waits where he is.
	/// </summary>
	public void actualizaTarget(int cogido)
	{
		fisica.target = transform;
		float distancia = float.MaxValue;
		foreach (GetObject objeto in FindObjectsOfType(typeof(GetObject))){
			float d = Vector3.SqrMagnitude(objeto.transform.position - transform.position);
			if (objeto.cual == 0 && objeto.gameObject.GetInstanceID() != cogido && d < distancia){
				distancia = d;
				fisica.target = objeto.transform;
			}
		}
	}
}
