using UnityEngine;

public class Wall : MonoBehaviour {
	// Called by Boom when a flame ends on this wood wall: the wall leaves the board, so its cell no
	// longer stops flames and any food under it shows.
	public void onBoom(){
		BoardManager.mapObjectWall [(int)transform.position.x, (int)transform.position.y] = null;
		Destroy (gameObject);
	}
}
