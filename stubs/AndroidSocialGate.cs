// Stand-in for the Android share plugin's AndroidSocialGate: it prints what it would share instead of
// opening the phone's share sheet.
using System;
using UnityEngine;

public static class AndroidSocialGate {
	public static void StartShareIntent (string caption, string message, Texture2D texture, string packageNamePattern) {
		Console.WriteLine ("Share \"" + caption + "\": \"" + message + "\" with a " + texture.width + "x" + texture.height + " picture");
	}
}
