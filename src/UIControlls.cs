using UnityEngine;

public class UIControlls : MonoBehaviour {
	// Detonate-now flag; while it is true, every bomb goes off in its Update.
	public static bool checkActiveBom;
}
