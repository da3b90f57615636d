// Does the engine's part for the scripts: builds a level, or iTween's sample scene, and runs its
// frames. dotnet run --project example -- [1-4|itween]
using System.Linq;
using UnityEngine;

public static class Programa
{
	public static void Main(string[] args)
	{
		string cual = args.Length > 0 ? args[0] : "1";
		if (cual == "itween") Muestras();
		else Jugar(int.Parse(cual));
	}

	static string Texto(string marcador) { return GameObject.Find(marcador).GetComponent<UILabel>().text; }

	// A minute of play, Santa played as a player plays him: toward the nearest pickup left.
	static void Jugar(int nivel)
	{
		Nivel.Construir(nivel);
		Fisica santa = GameObject.Find("/Santa claus").GetComponent<Fisica>();
		for (int frame = 1; frame <= 3000; frame++)
		{
			GetObject objeto = Object.FindObjectsOfType(typeof(GetObject)).Cast<GetObject>()
				.OrderBy(o => (o.transform.position - santa.transform.position).sqrMagnitude).FirstOrDefault();
			if (objeto == null) santa.setdesiredMovementDirection(Vector3.zero);
			else
			{
				Vector3 hacia = objeto.transform.position - santa.transform.position;
				hacia.y = 0;
				santa.setdesiredFacingDirection(hacia.normalized);
				santa.setdesiredMovementDirection(Vector3.forward);
				// Held up by something in the way: over it.
				if (frame > 10 && Util.ProjectOntoPlane(santa.rigidbody.velocity, Vector3.up).magnitude < 1) santa.jump();
			}
			Engine.Step();
			if (frame % 50 == 0)
				System.Console.WriteLine("{0,2} s  santapuntos {1}  candyspuntos {2}  oogiepuntos {3}", frame / 50,
					Texto("santapuntos"), Texto("candyspuntos"), Texto("oogiepuntos"));
		}
		System.Console.WriteLine("Level {0}: Santa {1} presents, Oogie {2}, candies {3}, boost {4}, hat swapped {5}, finished {6}",
			Init.level, Init.numeroRegalosSanta, Init.numeroRegalosOogie, Init.numeroCandys, Init.supervelocidad, Init.cambiados, Init.acabado);
	}

	// iTween's sample scene: three seconds, then the host clicks SampleInfo's button.
	static void Muestras()
	{
		Nivel.ConstruirMuestras();
		Transform mover = GameObject.Find("MoveSample").transform, rotar = GameObject.Find("RotateSample").transform;
		for (int frame = 1; frame <= 150; frame++)
		{
			Engine.Step();
			if (frame % 50 == 0)
				System.Console.WriteLine("{0} s  MoveSample at {1}  RotateSample forward {2}", frame / 50, mover.position, rotar.forward);
		}
		foreach (string dibujado in GUILayout.drawn) System.Console.WriteLine("SampleInfo: " + dibujado);
		GUILayout.clicked = GUILayout.drawn.First(d => d.StartsWith("[")).Trim('[', ']');
		Engine.Step();
	}
}
