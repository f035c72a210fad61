// Stand-in for UnityEngine.Transform: parent and children, and position / rotation / scale, local and
// in the world (by the parent chain: a point of the child is scaled, rotated, then moved by each parent).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Much of Unity's Transform is absent here: there is no SetParent, world eulerAngles,
	/// forward/up/right, LookAt, or Translate and Rotate taking a Space argument.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// Hierarchy

		// Setting the parent keeps the object where it is in the world, as in Unity.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(m_Parent, value)) return;
				for (Transform t = value; (object)t != null; t = t.m_Parent)
					if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				Engine.ChangeHierarchy(gameObject, delegate
				{
					if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
					m_Parent = value;
					if ((object)value != null) value.m_Children.Add(this);
				});
				position = pos;
				rotation = rot;
				Vector3 ps = (object)m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }
		public int GetChildCount() { return m_Children.Count; }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
		/// a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// Loops over a copy taken when the loop starts, so adding or removing children inside the
		/// loop leaves it unchanged; Unity's enumerator reads the live child list instead.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// A child by name, or a descendant by path "a/b"; inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		// Local values

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		// World values

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// This is the componentwise product of the local scales along the parent chain, and
		/// rotations are ignored. Unity derives it from the world matrix, so the two differ for a
		/// rotated child under a parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				if ((object)m_Parent == null) return m_LocalScale;
				Vector3 p = m_Parent.lossyScale;
				return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * new Vector3(point.x * m_LocalScale.x, point.y * m_LocalScale.y, point.z * m_LocalScale.z);
			return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = (object)m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		// Turns about the object's own axes.
		public void Rotate(Vector3 eulerAngles) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }
	}
}
