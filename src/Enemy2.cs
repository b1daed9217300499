using UnityEngine;

public class Enemy2 : MonoBehaviour {
	public int x, y;

	// Keeps the grid cell BoardManager laid this enemy out on.
	public void SetPosition(int _x, int _y){
		x = _x;
		y = _y;
	}
}
