using UnityEngine;

public class Items : MonoBehaviour {
	// Flame range of the player's bombs in cells each way; a new game starts at 1.
	public static int item_fire = 1;
}
