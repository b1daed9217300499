/*
 * Stops emission on the particle systems under this object when enabled, then one frame later
 * turns emission back on and restarts them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	void OnEnable ()
	{
		systems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = false;
		}

		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		// Waits exactly one frame before resuming.
		yield return null;

		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			// Passing true also plays child systems.
			ps.Play(true);
		}
	}
}
