// Stand-in for the ad service's plugin and the Java bridge it is reached through: plain, both calls
// only log, and no ad is shown.
using UnityEngine;

public static class AppbrainPlugin
{
	public static void init() { Debug.Log("AppbrainPlugin.init: no ad service here"); }
}

public static class JavaVM
{
	public static void AttachCurrentThread() { Debug.Log("JavaVM.AttachCurrentThread: no Java VM here"); }
}
