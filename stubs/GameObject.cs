// Stand-in for the Unity engine: a named, tagged object that holds components, with a Transform for
// its place and its children.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Its own components first, then those of all its children.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		internal MonoBehaviour[] Scripts()
		{
			return components.OfType<MonoBehaviour>().ToArray();
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// Copies the object, its components with their field values and its children, moved so that
		/// the copy stands at position. A field that points into the original points at the copy.
		/// </summary>
		internal GameObject Copy(Vector3 position)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(copies);
			foreach (Component component in copies.Values.OfType<Component>())
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (field.GetValue(component) is Object target && copies.TryGetValue(target, out Object mapped))
						field.SetValue(component, mapped);
			Vector3 shift = position - transform.position;
			foreach (Transform moved in copy.GetComponentsInChildren<Transform>())
				moved.position = moved.position + shift;
			return copy;
		}

		GameObject CopyTree(Dictionary<Object, Object> copies)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copies[this] = copy;
			copy.components = new List<Component>();
			foreach (Component component in components)
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			copy.transform = (Transform)copies[transform];
			copy.transform.parent = null;
			copy.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(copies).transform.SetParent(copy.transform);
			return copy;
		}
	}
}
