/*
 * Tests that build a level scene, advance it frame by frame with Engine.Step, and assert on
 * character motion, pickups, the computer characters and the static counters in Init. The Nivel
 * helper builds a level, runs its first frame and then looks up Santa, Oogie, the Leprechaun and
 * Santa's Fisica component. Tests must call it before they use those fields. Coger and Objeto
 * drive pickups, and Salida captures what a call writes to the console. Because every test
 * rebuilds and steps the same static scene, the tests run one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the scripts' state are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PruebasJuego
{
	/// <summary>
	/// xUnit makes a new instance for each test, so these stay null until that test calls Nivel.
	/// </summary>
	GameObject santa, oogie, leprechaun, santapower;
	Fisica fisica;

	// A level as the example builds it, after its first frame.
	void Nivel(int nivel)
	{
		// The global:: prefix is needed because the method's own name, Nivel, hides the type
		// inside this class.
		global::Nivel.Construir(nivel);
		// Looked up before the first frame: GameObject.Find returns only active objects, so it
		// would miss santapower if a frame turned it off first.
		santapower = GameObject.Find("santapower");
		Pasos(1);
		// The leading slash limits the search to root objects.
		santa = GameObject.Find("/Santa claus");
		oogie = GameObject.Find("/OogieBoogieIA");
		leprechaun = GameObject.Find("/LeprechaunIA");
		fisica = santa.GetComponent<Fisica>();
	}

	static void Pasos(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	static string Salida(System.Action accion)
	{
		// Console.Out is swapped for a buffer and restored in finally, so a throwing action cannot
		// leave later tests writing into this buffer.
		StringWriter salida = new StringWriter();
		TextWriter antes = System.Console.Out;
		System.Console.SetOut(salida);
		try { accion(); }
		finally { System.Console.SetOut(antes); }
		return salida.ToString();
	}

	static GetObject Objeto(int cual)
	{
		// First throws if nothing matches. Per the assertions below, cual 0 counts as a gift and
		// cual 1 as candy.
		return Object.FindObjectsOfType(typeof(GetObject)).Cast<GetObject>().First(o => o.cual == cual);
	}

	// Puts a character's feet on the pickup, and runs the frame.
	static void Coger(GameObject personaje, GetObject objeto)
	{
		personaje.transform.position = objeto.transform.position - new Vector3(0, 0.5f, 0);
		Pasos(1);
	}

	/// <summary>
	/// Horizontal speed: the vertical part is dropped, so a velocity of (3, -5, 4) gives 5.
	/// </summary>
	static float Plana(Vector3 v) { return Util.ProjectOntoPlane(v, Vector3.up).magnitude; }

	[Theory]
	[InlineData(1, 20, 5, 20, 5, 15, 0, 0)]
	[InlineData(2, 0, 0, 0, 0, 0, 0, 0)]
	[InlineData(3, 0, 5, 0, 5, 0, 0, 0)]
	[InlineData(4, 20, 10, 20, 5, 0, 5, 5)]
	public void ManagerObjetosPoneCadaObjetoDelNivelEnSuSlot(int nivel, int cajas, int grupocajas, int barriles, int grupobarriles, int bolasnieve, int skulls, int bolos)
	{
		// No frame is run yet, so the Slot-tagged markers can still be read. After one frame they
		// must all be gone.
		global::Nivel.Construir(nivel);
		var slots = GameObject.FindGameObjectsWithTag("Slot").Select(s => s.transform.position).ToList();
		Pasos(1);
		// Placed objects are found by the "(Clone)" suffix that Instantiate adds to names.
		var puestos = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.name.EndsWith("(Clone)")).ToList();
		int Contar(string prefab) { return puestos.Count(c => c.name == prefab + "(Clone)"); }
		// Gifts come from three prefabs, and together they must total Init.totalRegalos.
		Assert.Equal(Init.totalRegalos, Contar("regalo1") + Contar("regalo2") + Contar("regalo3"));
		Assert.Equal(new[] { Init.totalCandys, 1, cajas, grupocajas, barriles, grupobarriles, bolasnieve, skulls, bolos },
			new[] { "candy", "sombrero", "caja", "grupocaja", "barril", "grupobarril", "bolanieve", "skulls", "bolos" }.Select(Contar));
		// Each on a slot of its own, raised for the groups and the pins.
		Assert.All(puestos, c => Assert.Contains(slots, s => s.x == c.transform.position.x && s.z == c.transform.position.z));
		// If no two objects share an (x, z) pair, each object sits on a different slot.
		Assert.Equal(puestos.Count, puestos.Select(c => (c.transform.position.x, c.transform.position.z)).Distinct().Count());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Slot"));
	}

	[Fact]
	public void SantaCaminaYGiraHaciaDondeSeLePideYUnMuroLoPara()
	{
		Nivel(1);
		Vector3 inicio = santa.transform.position;
		// The facing vector is not normalised, yet Santa must end within 1 degree of -x. The x
		// assertion then expects travel that way.
		fisica.setdesiredFacingDirection(new Vector3(-2, 0, 0));
		fisica.setdesiredMovementDirection(Vector3.forward);
		Pasos(40);
		Assert.Equal(4f, Plana(santa.rigidbody.velocity), 2);
		Assert.True(Vector3.Angle(santa.transform.forward, new Vector3(-1, 0, 0)) < 1);
		Assert.True(santa.transform.position.x < inicio.x - 2);

		Nivel(1);
		// The thin wall stands half a unit along z from a freshly built Santa. After 20 frames his
		// horizontal speed must be zero.
		global::Nivel.Caja("muro", santa.transform.position + new Vector3(0, 1, 0.5f), new Vector3(2, 2, 0.2f), false);
		fisica.setdesiredMovementDirection(Vector3.forward);
		Pasos(20);
		Assert.Equal(0f, Plana(santa.rigidbody.velocity), 2);
	}

	[Fact]
	public void SantaSaltaSoloDesdeElSuelo()
	{
		Nivel(1);
		santa.transform.position += new Vector3(0, 3, 0);
		Pasos(1);
		float vy = santa.rigidbody.velocity.y;
		// In the air a jump leaves the vertical speed untouched. After 60 frames he has landed,
		// and a jump sets it to 4.
		fisica.jump();
		Assert.Equal(vy, santa.rigidbody.velocity.y);
		Pasos(60);
		fisica.jump();
		Assert.Equal(4f, santa.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void ConElImpulsoEnElNivelTresElSuperSaltoLoGasta()
	{
		Nivel(3);
		// With a stored boost and santapower shown, one jump on level 3 reaches 20 and uses up
		// both.
		Init.supervelocidad = 100;
		santapower.active = true;
		fisica.jump();
		Assert.Equal(20f, santa.rigidbody.velocity.y, 2);
		Assert.Equal(0, Init.supervelocidad);
		Assert.False(santapower.active);
	}

	[Theory]
	[InlineData(1, 6.4f)]
	[InlineData(2, 4f)]
	[InlineData(4, 6.4f)]
	public void CincoCaramelosDanUnImpulsoQueSeAcaba(int nivel, float velocidad)
	{
		Nivel(nivel);
		// Picking up one more candy makes five. That empties the count, starts a 749-frame boost
		// and shows santapower.
		Init.numeroCandys = 4;
		Coger(santa, Objeto(1));
		Assert.Equal(0, Init.numeroCandys);
		Assert.Equal(749, Init.supervelocidad);
		Assert.True(santapower.active);
		santa.transform.position = new Vector3(-5, 0, -27);
		fisica.setdesiredFacingDirection(new Vector3(-1, 0, 0));
		fisica.setdesiredMovementDirection(Vector3.forward);
		Pasos(40);
		// Level 2's row expects the plain 4; the others expect 6.4 while boosted.
		Assert.Equal(velocidad, Plana(santa.rigidbody.velocity), 2);
		// Forty frames lower the boost from 749 to 709, one per frame. At 1, a single frame ends
		// it and hides santapower.
		Assert.Equal(709, Init.supervelocidad);
		Init.supervelocidad = 1;
		Pasos(1);
		Assert.Equal(0, Init.supervelocidad);
		Assert.False(santapower.active);
	}

	[Fact]
	public void QuienCaePorDebajoDeMenosVeinteVuelveAlTeleportRing()
	{
		Nivel(1);
		Vector3 anillo = GameObject.Find("Teleport Ring").transform.position;
		foreach (GameObject personaje in new[] { santa, oogie })
		{
			// The spot is just under the -20 line and past the floor's end at x = 30, so nothing
			// stops the fall.
			personaje.transform.position = new Vector3(40, -21, 40);
			personaje.rigidbody.velocity = new Vector3(0, -10, 0);
			Pasos(1);
			Assert.True((personaje.transform.position - anillo).magnitude < 0.5f);
		}
		// Santa keeps his fall; the computer characters' is cleared.
		Assert.True(santa.rigidbody.velocity.y < -10);
		Assert.True(oogie.rigidbody.velocity.y > -1);
	}

	[Fact]
	public void ElSensorDeLosPiesDiceSiTocaSuelo()
	{
		Nivel(1);
		// Two frames are run before the sensor is read. Raising Santa 3 units clears both the flag
		// and the Animator's "Ground" bool within one frame.
		Pasos(2);
		Assert.True(fisica.grounded);
		Assert.True(santa.GetComponent<Animator>().GetBool("Ground"));
		santa.transform.position += new Vector3(0, 3, 0);
		Pasos(1);
		Assert.False(fisica.grounded);
		Assert.False(santa.GetComponent<Animator>().GetBool("Ground"));
	}

	[Fact]
	public void ElMotorDeLaIAVaASuDestinoYSaltaDondeAcabaElSuelo()
	{
		Nivel(1);
		FisicaIA ia = oogie.GetComponent<FisicaIA>();
		GameObject meta = new GameObject("meta");
		meta.transform.position = oogie.transform.position + new Vector3(10, 0, 0);
		ia.target = meta.transform;
		Pasos(250);
		// Within 250 frames Oogie must come within 2 units of the target.
		Assert.True((meta.transform.position - oogie.transform.position).magnitude < 2);

		// The floor ends at x = 30.
		oogie.transform.position = new Vector3(26, 0, -27);
		meta.transform.position = new Vector3(40, 0, -27);
		float saltoEn = 0;
		// The loop records the x of the first frame with upward speed above 1. If Oogie never
		// jumps, saltoEn stays 0 and InRange fails.
		for (int i = 0; i < 150 && saltoEn == 0; i++)
		{
			Pasos(1);
			if (oogie.rigidbody.velocity.y > 1) saltoEn = oogie.transform.position.x;
		}
		Assert.InRange(saltoEn, 29, 30.5f);
	}

	[Fact]
	public void LosObjetosCuentanParaQuienLosCoge()
	{
		Nivel(1);
		GetObject regalo = Objeto(0);
		Coger(santa, regalo);
		Assert.Equal(1, Init.numeroRegalosSanta);
		// The comparison uses == null because Unity's equality treats a destroyed object as null.
		Assert.True(regalo == null);
		// The first gift is gone, so Objeto(0) returns another one.
		Coger(oogie, Objeto(0));
		Assert.Equal(1, Init.numeroRegalosOogie);
		Coger(santa, Objeto(1));
		Assert.Equal(1, Init.numeroCandys);
		// Oogie leaves candy where it is.
		GetObject candy = Objeto(1);
		Coger(oogie, candy);
		Assert.Equal(1, Init.numeroCandys);
		Assert.False(candy == null);
		Coger(santa, Objeto(2));
		Assert.True(Init.cambiados);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ElLeprechaunLlevaUnRegaloDeUnoAlOtro(bool sombrero)
	{
		Nivel(1);
		// Without the hat from Santa to Oogie; after it, the other way round.
		GameObject victima = sombrero ? oogie : santa, destino = sombrero ? santa : oogie;
		Init.changeHat = sombrero;
		Init.numeroRegalosSanta = Init.numeroRegalosOogie = 1;
		Pasos(1);
		// One unit from the victim, a single frame lets the Leprechaun take a gift. He carries it
		// as a child named regalo until he is next to the other character.
		leprechaun.transform.position = victima.transform.position + new Vector3(1, 0, 0);
		Pasos(1);
		Assert.Equal(sombrero ? 0 : 1, Init.numeroRegalosOogie);
		Assert.Equal(sombrero ? 1 : 0, Init.numeroRegalosSanta);
		Assert.NotNull(GameObject.Find("/LeprechaunIA/regalo"));
		leprechaun.transform.position = destino.transform.position + new Vector3(1, 0, 0);
		Pasos(1);
		Assert.Equal(sombrero ? 2 : 0, Init.numeroRegalosSanta);
		Assert.Equal(sombrero ? 0 : 2, Init.numeroRegalosOogie);
		Assert.Null(GameObject.Find("/LeprechaunIA/regalo"));
		// Moving a gift this way does not set cambiados.
		Assert.False(Init.cambiados);
	}

	[Fact]
	public void OogieVaAlRegaloMasCercanoYLuegoAlSiguiente()
	{
		Nivel(1);
		FisicaIA ia = oogie.GetComponent<FisicaIA>();
		Transform Cercano() => Object.FindObjectsOfType(typeof(GetObject)).Cast<GetObject>().Where(o => o.cual == 0)
			.OrderBy(o => (o.transform.position - oogie.transform.position).sqrMagnitude).First().transform;
		// Oogie's target must be the nearest remaining gift, both at the start and after each
		// pickup.
		Assert.Same(Cercano(), ia.target);
		Transform cogido = ia.target;
		Coger(oogie, cogido.GetComponent<GetObject>());
		Assert.True(cogido == null);
		Assert.Same(Cercano(), ia.target);

		// Taken by someone else, he looks again; with none left he waits.
		Object.Destroy(ia.target.gameObject);
		// Object.Destroy takes effect only after the current frame, so two frames are run before
		// the new target is checked.
		Pasos(2);
		Assert.Same(Cercano(), ia.target);
		foreach (GetObject o in Object.FindObjectsOfType(typeof(GetObject))) if (o.cual == 0) Object.Destroy(o.gameObject);
		Pasos(2);
		// With no gifts left, Oogie targets his own transform.
		Assert.Same(oogie.transform, ia.target);
	}

	[Fact]
	public void ElLagoDevuelveALosPersonajesAlTeleportRing()
	{
		Nivel(1);
		GameObject cosa = global::Nivel.Caja("cosa", Vector3.zero, Vector3.one, false);
		// The kinematic box at the origin stays put, while Santa placed there is sent to the ring.
		cosa.AddComponent<Rigidbody>().isKinematic = true;
		santa.transform.position = Vector3.zero;
		Pasos(1);
		Assert.Equal(GameObject.Find("Teleport Ring").transform.position, santa.transform.position);
		Assert.Equal(Vector3.zero, cosa.transform.position);
	}

	[Fact]
	public void LosMarcadoresMuestranLasCuentas()
	{
		Nivel(1);
		Init.numeroRegalosSanta = 3;
		Init.numeroCandys = 4;
		Init.numeroRegalosOogie = 5;
		Pasos(1);
		// After one frame each label shows its counter as text.
		Assert.Equal(new[] { "3", "4", "5" }, new[] { "santapuntos", "candyspuntos", "oogiepuntos" }.Select(m => GameObject.Find(m).GetComponent<UILabel>().text));
	}

	[Fact]
	public void ElDestelloEstaCincuentaDelanteDeLaCamaraMirandola()
	{
		Nivel(1);
		Transform camara = Camera.main.transform;
		// A 90-degree yaw points the camera along +x. The flash must sit 50 units along that
		// direction and face back toward the camera.
		camara.rotation = Quaternion.AngleAxis(90, Vector3.up);
		Pasos(1);
		Transform destello = GameObject.Find("destellos").transform;
		Assert.Equal(camara.position + new Vector3(50, 0, 0), destello.position);
		Assert.Equal(new Vector3(-1, 0, 0), destello.forward);
	}

	[Fact]
	public void ElAnuncioArrancaElPlugin()
	{
		Assert.Contains("AppbrainPlugin.init", Salida(() => Nivel(1)));
	}

	[Fact]
	public void LasMuestrasDeITweenMuevenGiranYAbrenElEnlace()
	{
		global::Nivel.ConstruirMuestras();
		Transform mover = GameObject.Find("MoveSample").transform, rotar = GameObject.Find("RotateSample").transform;
		float maximo = 0, giro = 0;
		// The largest x and the largest angle are tracked across frames, because the move has
		// turned back below 0.2 by the last frame.
		for (int i = 0; i < 105; i++)
		{
			Pasos(1);
			maximo = System.Math.Max(maximo, mover.position.x);
			giro = System.Math.Max(giro, Vector3.Angle(rotar.forward, Vector3.forward));
		}
		Assert.Equal(2f, maximo, 1);
		Assert.True(mover.position.x < 0.2f);
		Assert.Equal(90f, giro, 0);
		// With GUILayout.clicked set to the link's text, the next frame is expected to print an
		// OpenURL line for it.
		GUILayout.clicked = "http://itween.pixelplacement.com";
		Assert.Contains("OpenURL http://itween.pixelplacement.com", Salida(() => Pasos(1)));
	}

	[Fact]
	public void InitEmpiezaLimpioYAcabaConElUltimoRegalo()
	{
		// Dirty values are set before the build, and all must read zero or false afterwards.
		Init.numeroRegalosSanta = Init.numeroCandys = Init.supervelocidad = 7;
		Init.acabado = Init.cambiados = true;
		Nivel(1);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Init.numeroRegalosSanta, Init.numeroRegalosOogie, Init.numeroCandys, Init.supervelocidad });
		Assert.False(Init.acabado || Init.cambiados || Init.changeHat);
		// With 8 gifts counted, a pickup at nine leaves acabado false, and the tenth sets it.
		Init.numeroRegalosSanta = 5;
		Init.numeroRegalosOogie = 3;
		Coger(santa, Objeto(0));
		Assert.False(Init.acabado);
		Coger(santa, Objeto(0));
		Assert.True(Init.acabado);
	}
}
