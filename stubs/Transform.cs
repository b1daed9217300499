// Stand-in for the Unity engine: where an object stands, how far it has turned, and its parent and
// children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// Turns add up axis by axis, which is exact for turns about one axis, in either space.
		/// </summary>
		public Vector3 eulerAngles;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent)
		{
			if (this.parent != null)
				this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null)
				parent.children.Add(this);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			eulerAngles = eulerAngles + eulers;
		}

		/// <summary>
		/// Moves the position about the axis through point (Rodrigues' rotation formula). About
		/// Vector3.up, 90 degrees takes (0, 0, 1) to (1, 0, 0).
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			double radians = angle * Math.PI / 180.0, cos = Math.Cos(radians), sin = Math.Sin(radians);
			double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			double kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
			Vector3 v = position - point;
			double along = (kx * v.x + ky * v.y + kz * v.z) * (1 - cos);
			position = point + new Vector3(
				(float)(v.x * cos + (ky * v.z - kz * v.y) * sin + kx * along),
				(float)(v.y * cos + (kz * v.x - kx * v.z) * sin + ky * along),
				(float)(v.z * cos + (kx * v.y - ky * v.x) * sin + kz * along));
		}
	}
}
