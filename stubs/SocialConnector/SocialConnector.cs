// Stands in for the SocialConnector share plug-in.
// A plain stand-in: nothing is shared; it prints what would be shared, the url, and whether the
// image file exists.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("Share: " + text);
		Debug.Log("Share url: " + url);
		Debug.Log("Share image: " + imagePath + (File.Exists(imagePath) ? " (exists)" : " (missing)"));
	}
}
