using UnityEngine;

/// <summary>
/// The level's shared state, read and written by every level script. One is put in each level.
/// </summary>
public class Init : MonoBehaviour {
	public int nivel = 1;
	
	public static int level;
	public static int totalRegalos = 10;
	public static int totalCandys = 10;
	public static int numeroRegalosSanta;
	public static int numeroRegalosOogie;
	public static int numeroCandys;
	public static int supervelocidad;
	public static bool changeHat;
	public static bool cambiados;
	public static bool acabado;
	
	void Awake()
	{
		//los estaticos sobreviven al nivel anterior
		level = nivel;
		numeroRegalosSanta = 0;
		numeroRegalosOogie = 0;
		numeroCandys = 0;
		supervelocidad = 0;
		changeHat = false;
		cambiados = false;
		acabado = false;
	}
	
	void Update () {
		// A present the Leprechaun carries is in neither count.
		if (numeroRegalosSanta + numeroRegalosOogie >= totalRegalos)
			acabado = true;
	}
}
