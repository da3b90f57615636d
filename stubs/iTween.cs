// Stand-in for the iTween tween library: a small working one, with only what the scripts call.
// Each tween is a component on its target that moves, turns or shakes the transform frame by
// frame; keys are read case-blind, ease types as linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Tipo { Mover, Rotar, SacudirRotacion, SacudirEscala }

	static System.Random azar = new System.Random();
	Tipo tipo;
	Vector3 cantidad, posicionInicial, escalaInicial;
	Quaternion rotacionInicial;
	float duracion, retardo, transcurrido;
	string bucle;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Lanzar(target, args, Tipo.Mover); }
	// In full turns.
	public static void RotateBy(GameObject target, Hashtable args) { Lanzar(target, args, Tipo.Rotar); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Lanzar(target, args, Tipo.SacudirRotacion); }
	public static void ShakeScale(GameObject target, Hashtable args) { Lanzar(target, args, Tipo.SacudirEscala); }

	static void Lanzar(GameObject target, Hashtable args, Tipo tipo)
	{
		iTween t = target.AddComponent<iTween>();
		t.tipo = tipo;
		t.cantidad = new Vector3(Leer(args, "x", 0), Leer(args, "y", 0), Leer(args, "z", 0));
		t.duracion = Leer(args, "time", 1);
		t.retardo = Leer(args, "delay", 0);
		t.bucle = args.ContainsKey("looptype") ? args["looptype"].ToString().ToLower() : "none";
		t.posicionInicial = target.transform.position;
		t.rotacionInicial = target.transform.rotation;
		t.escalaInicial = target.transform.localScale;
	}

	static float Leer(Hashtable args, string clave, float otro)
	{
		return args.ContainsKey(clave) ? System.Convert.ToSingle(args[clave]) : otro;
	}

	void Update()
	{
		transcurrido += Time.deltaTime;
		float p = (transcurrido - retardo) / duracion;
		if (p < 0) return;
		if (bucle == "loop") p %= 1;
		else if (bucle == "pingpong") { p %= 2; if (p > 1) p = 2 - p; }
		else if (p >= 1) { p = 1; Destroy(this); }
		if (tipo == Tipo.Mover) transform.position = posicionInicial + cantidad * p;
		else if (tipo == Tipo.Rotar) transform.rotation = rotacionInicial * Quaternion.Euler(cantidad.x * 360 * p, cantidad.y * 360 * p, cantidad.z * 360 * p);
		else
		{
			// A shake dies away to nothing, which leaves the transform as it was.
			Vector3 r = new Vector3(Azar(cantidad.x), Azar(cantidad.y), Azar(cantidad.z)) * (1 - p);
			if (tipo == Tipo.SacudirRotacion) transform.rotation = rotacionInicial * Quaternion.Euler(r.x, r.y, r.z);
			else transform.localScale = escalaInicial + r;
		}
	}

	static float Azar(float a) { return (float)(azar.NextDouble() * 2 - 1) * a; }
}
