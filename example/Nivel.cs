// Builds in code what a level scene holds, with the names, paths, tags and components that the
// scripts look up, and iTween's sample scene; the example and the tests both use it.
using UnityEngine;

public static class Nivel
{
	public const int capaSuelo = 0;

	public static GameObject Caja(string nombre, Vector3 posicion, Vector3 tamano, bool disparador)
	{
		GameObject g = new GameObject(nombre);
		g.transform.position = posicion;
		Collider c = g.AddComponent<Collider>();
		c.size = tamano;
		c.isTrigger = disparador;
		return g;
	}

	// A prefab is an inactive object that ManagerObjetos copies.
	static GameObject Prefab(string nombre, float lado, bool disparador)
	{
		GameObject g = Caja(nombre, Vector3.zero, Vector3.one * lado, disparador);
		g.active = false;
		return g;
	}

	static GameObject Objeto(string nombre, int cual)
	{
		GameObject g = Prefab(nombre, 1, true);
		g.AddComponent<GetObject>().cual = cual;
		return g;
	}

	static void Marcador(string nombre, int cual)
	{
		GameObject g = new GameObject(nombre);
		g.AddComponent<UILabel>();
		g.AddComponent<Marcadores>().cual = cual;
	}

	// Body box from the feet up, and a trigger at the feet with Grounded.
	static GameObject Personaje(string nombre, string tag, Vector3 posicion)
	{
		GameObject g = Caja(nombre, posicion, new Vector3(0.6f, 1.8f, 0.6f), false);
		g.GetComponent<Collider>().center = new Vector3(0, 0.9f, 0);
		g.tag = tag;
		g.AddComponent<Rigidbody>();
		g.AddComponent<Animator>();
		GameObject pies = Caja("pies", posicion, new Vector3(0.4f, 0.2f, 0.4f), true);
		pies.transform.parent = g.transform;
		pies.AddComponent<Grounded>();
		return g;
	}

	static FisicaIA ConIA(string nombre, string tag, Vector3 posicion)
	{
		GameObject g = Personaje(nombre, tag, posicion);
		g.AddComponent<Seeker>();
		FisicaIA ia = g.AddComponent<FisicaIA>();
		ia.groundLayers = 1 << capaSuelo;
		return ia;
	}

	// The level's objects; the scripts start on the first Engine.Step.
	public static void Construir(int nivel)
	{
		Engine.Reset();
		Caja("suelo", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), false).layer = capaSuelo;
		Caja("lago", Vector3.zero, new Vector3(3, 1, 3), true).AddComponent<Lago>();
		new GameObject("Teleport Ring").transform.position = new Vector3(0, 1, -27);
		new GameObject("dondeir");
		new GameObject("santapower");
		GameObject camara = new GameObject("Main Camera");
		camara.tag = "MainCamera";
		camara.AddComponent<Camera>();
		camara.transform.position = new Vector3(0, 20, -40);
		new GameObject("destellos").AddComponent<GlowGeneratorPosition>();
		new GameObject("anuncio").AddComponent<Anuncio>();
		new GameObject("Init").AddComponent<Init>().nivel = nivel;

		ManagerObjetos m = new GameObject("ManagerObjetos").AddComponent<ManagerObjetos>();
		m.regalo1 = Objeto("regalo1", 0);
		m.regalo2 = Objeto("regalo2", 0);
		m.regalo3 = Objeto("regalo3", 0);
		m.candy = Objeto("candy", 1);
		m.sombrero = Objeto("sombrero", 2);
		m.caja = Prefab("caja", 1, false);
		m.grupocaja = Prefab("grupocaja", 2, false);
		m.barril = Prefab("barril", 1, false);
		m.grupobarril = Prefab("grupobarril", 2, false);
		m.bolanieve = Prefab("bolanieve", 1, false);
		m.skulls = Prefab("skulls", 1, false);
		m.bolos = Prefab("bolos", 1, false);
		// A slot for each object of the fullest level, on a grid clear of the lake.
		for (int i = 0; i < 100; i++)
		{
			GameObject slot = new GameObject("slot");
			slot.tag = "Slot";
			slot.transform.position = new Vector3(i % 10 * 5 - 22.5f, 0.5f, i / 10 * 5 - 22.5f);
		}
		Marcador("santapuntos", 0);
		Marcador("candyspuntos", 1);
		Marcador("oogiepuntos", 2);

		GameObject santa = Personaje("Santa claus", "Player", new Vector3(-5, 0, -27));
		santa.AddComponent<AudioSource>();
		santa.AddComponent<AudioSource>();
		santa.AddComponent<Fisica>().groundLayers = 1 << capaSuelo;
		ConIA("OogieBoogieIA", "Oogie", new Vector3(5, 0, -27)).gameObject.AddComponent<OogieboogieIA>();
		FisicaIA leprechaun = ConIA("LeprechaunIA", "Leprechaun", new Vector3(0, 0, -24));
		leprechaun.gameObject.AddComponent<LeprechaunIA>();
		new GameObject("regalo").transform.parent = leprechaun.transform;
		new GameObject("sombrero").transform.parent = leprechaun.transform;
	}

	// iTween's sample scene.
	public static void ConstruirMuestras()
	{
		Engine.Reset();
		new GameObject("MoveSample").AddComponent<MoveSample>();
		new GameObject("RotateSample").AddComponent<RotateSample>();
		new GameObject("SampleInfo").AddComponent<SampleInfo>();
	}
}
