/*
 * Keeps the chosen draw count in a static field across scenes.
 */
using UnityEngine;

public class Global : MonoBehaviour {

	public static int NumberOfDrawn = 0;
}
