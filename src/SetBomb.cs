using UnityEngine;

public class SetBomb : MonoBehaviour {
	// Count of bombs on the board; Boom frees one slot when it goes off.
	public static int dem;
}
