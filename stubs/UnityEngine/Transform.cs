// Stand-in for Unity's Transform and RectTransform: local position, rotation and scale composed
// through the parents, SetParent, Find, Translate, Rotate and LookAt.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform root => (object)parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return (object)parent == null ? q : parent.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 q = (object)parent == null ? world : parent.InverseTransformPoint(world);
			return Vector3.Scale(Inverse(localScale), localRotation.inverse * (q - localPosition));
		}

		static Vector3 Inverse(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);

		public Vector3 position
		{
			get => (object)parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = (object)parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => (object)parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = (object)parent == null ? value : parent.rotation.inverse * value;
		}

		internal Vector3 lossyScale => (object)parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

		/// <summary>Moves along the object's own axes, not scaled.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		/// <summary>Turns the z axis toward the point, with the y axis as near world up as it can be.</summary>
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

		/// <summary>A child by name, or by a path of names ("A/B"); inactive ones too.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if ((object)t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);

		/// <summary>Keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform p)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
			localScale = (object)p == null ? scale : Vector3.Scale(scale, Inverse(p.lossyScale));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 anchoredPosition { get; set; }
	}
}
