// Stand-in for the rest of UnityEngine that the scripts call (not the engine): Animator, audio with
// no sound, Camera, GUILayout for a host to read and click, Application.OpenURL with no browser, and
// AndroidJNI with no Java VM.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Component
	{
		Dictionary<string, float> valores = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { valores[name] = value; }
		public void SetBool(string name, bool value) { valores[name] = value ? 1 : 0; }
		public bool GetBool(string name) { return valores.TryGetValue(name, out float v) && v != 0; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Camera : Component
	{
		// The camera on the active object tagged MainCamera.
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public static class GUILayout
	{
		// What OnGUI drew this frame, for the host to read: labels, and buttons in brackets.
		public static List<string> drawn = new List<string>();
		// The host's click: the text of the button that Button reports as clicked in the next frame.
		public static string clicked;

		public static void Label(string text) { drawn.Add(text); }
		public static bool Button(string text) { drawn.Add("[" + text + "]"); return text == clicked; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class AndroidJNI
	{
		public static void AttachCurrentThread() { Debug.Log("AndroidJNI.AttachCurrentThread: no Java VM here"); }
	}
}
