/*
 * Removes its own object about a tenth of a second after it first updates.
 */
using UnityEngine;
using System.Collections;

public class BomBing : MonoBehaviour {

	void Update () {
		StartCoroutine(ActiveBom());
	}
	IEnumerator ActiveBom(){
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
}
