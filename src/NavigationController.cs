/*
 * Holds the scene names and loads a scene through Application.LoadLevel.
 */
using UnityEngine;

public class NavigationController : MonoBehaviour {

	public static string MainMenu = "MainMenu";
	public static string Track = "Track";

	public static void LoadLevel(string level_name){
		Application.LoadLevel (level_name);
	}
}
