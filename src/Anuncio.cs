using UnityEngine;

public class Anuncio : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// The plugin is reached through JNI, so attach this thread first.
		AndroidJNI.AttachCurrentThread();
		AppbrainPlugin.init();
	}
}
