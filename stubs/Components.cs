// Stand-in for the Unity engine: the built-in components the scripts touch. Nothing is heard or drawn;
// each keeps the state a script or a test reads back.

namespace UnityEngine
{
	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
	}

	/// <summary>
	/// Covers its object's unit cell; Host sends OnTriggerEnter2D when two of them come to overlap.
	/// </summary>
	public class Collider2D : Component
	{
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this })
				system.isPlaying = true;
		}
	}
}
