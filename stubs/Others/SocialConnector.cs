// Stand-in for the SocialConnector plug-in (the phone's share sheet).
// Written from what src/UIManager_God.cs calls: it logs what would be shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url)
	{
		Debug.Log("Share: " + text + (string.IsNullOrEmpty(url) ? "" : " " + url));
	}
}
