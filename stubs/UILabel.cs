// Stand-in for the UI kit's label: only its text, which nothing draws here.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
