// Stand-in for the ad service's plugin: plain, the call only logs, and no ad is shown.
using UnityEngine;

public static class AppbrainPlugin
{
	public static void init() { Debug.Log("AppbrainPlugin.init: no ad service here"); }
}
