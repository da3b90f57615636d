// Stand-in for the A* pathfinding library's path follower, plain: there is no graph, and the
// Seeker hands back a straight path from the start to the target.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void OnPathDelegate(Path p);

public class Path
{
	public List<Vector3> vectorPath = new List<Vector3>();
}

public class Seeker : MonoBehaviour
{
	public OnPathDelegate pathCallback;

	public void StartPath(Vector3 start, Vector3 end)
	{
		Path p = new Path();
		p.vectorPath.Add(start);
		p.vectorPath.Add(end);
		if (pathCallback != null) pathCallback(p);
	}
}

public class NavmeshController : MonoBehaviour { }

public class AIPath : MonoBehaviour
{
	public Transform target;
	public bool canMove = true;
	public float speed = 3;
	public Seeker seeker;
	public NavmeshController navController;
	public Rigidbody rigid;
	public Transform tr;
	public Vector3 targetDirection;
	public GameObject leprechaunia, oogieia;
	protected Path path;

	// Asks the Seeker for a path to the target every frame.
	protected IEnumerator RepeatTrySearchPath()
	{
		while (true)
		{
			if (target != null) seeker.StartPath(GetFeetPosition(), target.position);
			yield return null;
		}
	}

	public void OnPathComplete(Path p) { path = p; }

	public Vector3 GetFeetPosition() { return tr.position; }

	// Toward the path's next point, along the ground and at speed.
	protected Vector3 CalculateVelocity(Vector3 currentPosition)
	{
		if (path == null) return Vector3.zero;
		targetDirection = path.vectorPath[1] - currentPosition;
		targetDirection.y = 0;
		return targetDirection.normalized * speed;
	}

	protected void RotateTowards(Vector3 dir)
	{
		tr.rotation = Quaternion.LookRotation(Util.ConstantSlerp(tr.forward, dir, 360 * Time.deltaTime));
	}
}
