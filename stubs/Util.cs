// Stand-in for the character motor's helper from the A* pathfinding library: real math.
using UnityEngine;

public static class Util
{
	// The part of v that lies in the plane of the given normal, which has length 1.
	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return v - normal * Vector3.Dot(v, normal);
	}

	// Turns from toward to by at most angle degrees.
	public static Vector3 ConstantSlerp(Vector3 from, Vector3 to, float angle)
	{
		float total = Vector3.Angle(from, to);
		if (total <= angle) return to;
		Vector3 eje = Vector3.Cross(from, to);
		return Quaternion.AngleAxis(angle, eje.sqrMagnitude > 1e-6f ? eje : Vector3.up) * from;
	}
}
