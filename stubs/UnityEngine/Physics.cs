// Stand-in for UnityEngine's physics (not PhysX): axis-aligned boxes, bodies that move by their
// velocity and land on top of solid boxes without a Rigidbody, trigger and collision messages,
// and rays. No rotated boxes, no side collisions, no friction, no bounce.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange }

	public class Collider : Component
	{
		// An axis-aligned box around the object's position; rotation and scale are not applied.
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }

		internal Rigidbody Cuerpo()
		{
			for (Transform t = transform; !(t is null); t = t.parent)
				if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
			return null;
		}

		internal bool Toca(Collider o, float margen)
		{
			Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
			return a.x < d.x + margen && c.x < b.x + margen && a.y < d.y + margen && c.y < b.y + margen && a.z < d.z + margen && c.z < b.z + margen;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation, useGravity = true, isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) velocity += force / mass * Time.deltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> ignorados = new HashSet<(Collider, Collider)>();
		static bool[,] capasIgnoradas = new bool[32, 32];
		static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) { ignorados.Add((collider1, collider2)); ignorados.Add((collider2, collider1)); }
			else { ignorados.Remove((collider1, collider2)); ignorados.Remove((collider2, collider1)); }
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			capasIgnoradas[layer1, layer2] = capasIgnoradas[layer2, layer1] = ignore;
		}

		static bool Ignorados(Collider a, Collider b)
		{
			return ignorados.Contains((a, b)) || capasIgnoradas[a.gameObject.layer, b.gameObject.layer];
		}

		// The nearest solid box that the ray enters ahead of its origin, skipping layer 2 and the
		// layers outside the mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float mejor = distance;
			bool tocado = false;
			foreach (Collider c in GameObject.Activos<Collider>())
			{
				int capa = c.gameObject.layer;
				if (c.isTrigger || capa == 2 || (layerMask & 1 << capa) == 0) continue;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
				float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
				float entrada = float.NegativeInfinity, salida = float.PositiveInfinity;
				int eje = -1;
				for (int i = 0; i < 3; i++)
				{
					if (v[i] == 0) { if (o[i] < min[i] || o[i] > max[i]) salida = -1; continue; }
					float t1 = (min[i] - o[i]) / v[i], t2 = (max[i] - o[i]) / v[i];
					if (System.Math.Min(t1, t2) > entrada) { entrada = System.Math.Min(t1, t2); eje = i; }
					salida = System.Math.Min(salida, System.Math.Max(t1, t2));
				}
				if (eje < 0 || entrada < 0 || entrada > salida || entrada > mejor) continue;
				float[] n = new float[3];
				n[eje] = v[eje] > 0 ? -1 : 1;
				mejor = entrada;
				tocado = true;
				hitInfo = new RaycastHit { point = origin + d * entrada, normal = new Vector3(n[0], n[1], n[2]), transform = c.transform };
			}
			return tocado;
		}

		// The physics step of one frame.
		internal static void Paso()
		{
			List<Collider> todos = GameObject.Activos<Collider>();
			List<bool> conCuerpo = todos.Select(c => c.Cuerpo() != null).ToList();
			foreach (Rigidbody r in todos.Select(c => c.rigidbody).Where(r => r != null && !r.isKinematic).Distinct())
			{
				if (r.useGravity) r.velocity.y -= 9.81f * Time.deltaTime;
				Collider caja = r.collider;
				float suelo = caja.Min.y;
				r.transform.position += r.velocity * Time.deltaTime;
				for (int i = 0; i < todos.Count; i++)
				{
					Collider c = todos[i];
					if (c.isTrigger || caja.isTrigger || conCuerpo[i] || Ignorados(caja, c)) continue;
					float alto = c.Max.y;
					if (suelo >= alto - 0.01f && caja.Min.y < alto && caja.Toca(c, 0))
					{
						r.transform.position += new Vector3(0, alto - caja.Min.y, 0);
						if (r.velocity.y < 0) r.velocity.y = 0;
					}
				}
			}
			HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < todos.Count; i++)
				for (int j = i + 1; j < todos.Count; j++)
				{
					Collider a = todos[i], b = todos[j];
					bool disparador = a.isTrigger || b.isTrigger;
					if (!(conCuerpo[i] || conCuerpo[j]) || Ignorados(a, b) || !a.Toca(b, disparador ? 0 : 0.01f)) continue;
					ahora.Add((a, b));
					bool nuevo = !contactos.Contains((a, b));
					if (disparador) Avisar(a, b, nuevo ? "OnTriggerEnter" : "OnTriggerStay");
					else if (nuevo)
					{
						Engine.EnviarAObjeto(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, transform = b.transform });
						Engine.EnviarAObjeto(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, transform = a.transform });
					}
				}
			foreach ((Collider a, Collider b) in contactos)
				if (!ahora.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					Avisar(a, b, "OnTriggerExit");
			contactos = ahora;
		}

		static void Avisar(Collider a, Collider b, string mensaje)
		{
			Engine.EnviarAObjeto(a.gameObject, mensaje, b);
			Engine.EnviarAObjeto(b.gameObject, mensaje, a);
		}

		internal static void Vaciar()
		{
			ignorados.Clear();
			contactos.Clear();
			capasIgnoradas = new bool[32, 32];
		}
	}
}
