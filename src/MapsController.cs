using UnityEngine;

public class MapsController : MonoBehaviour {
	// PlayerPrefs key of the saved level; BoardManager reads it in Awake.
	public const string KEY_CURRENT_LEVEL = "current_level";
}
