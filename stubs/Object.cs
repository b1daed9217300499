// Stand-in for the Unity engine: the base of everything in a scene, the components on a GameObject
// and the scripts among them.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Copies a GameObject with its children to position and puts the copy into the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(position);
			Host.Add(copy);
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.Doom((GameObject)obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs to the first yield at once; Host resumes it on later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Host.Send(this, methodName));
		}
	}
}
