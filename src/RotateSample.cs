/*
 * Rocks the object a quarter turn about x and back endlessly, after 0.4s.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
