// Part of the stand-in for UnityEngine.Object.Instantiate: copies a GameObject tree. As Unity does, a
// script copy is a new instance (its field initializers run) given the values of its serialized fields
// (public or [SerializeField], not [NonSerialized]; arrays and lists are new ones); a reference to an
// object inside the copied tree points at its copy. The engine's own components are copied member-wise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 7;

		// Returns each original (objects and components) mapped to its copy.
		internal static Dictionary<Object, Object> Copy(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			GameObject root = CopyTree(source, null, map, scripts);
			root.name = source.name + "(Clone)";
			root.transform.m_LocalPosition = position;
			root.transform.m_LocalRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			foreach (MonoBehaviour mb in scripts) Engine.Register(mb);
			foreach (GameObject go in Engine.Subtree(root))
				if (!go.m_Destroyed && go.activeInHierarchy) go.ActiveChanged(true);
			return map;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> scripts)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform t = go.transform, st = source.transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component copy;
				if (c is MonoBehaviour)
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
					scripts.Add((MonoBehaviour)copy);
				}
				else copy = (Component)c.CloneObject();
				copy.m_GameObject = go;
				copy.OnCloned();
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.m_Children) CopyTree(child.gameObject, t, map, scripts);
			return go;
		}

		// The serialized fields of the type and its bases (below MonoBehaviour).
		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serialized(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			// A list of lists or of arrays passes here and is copied, since only the element type
			// is checked; Unity does not serialize such nested collections, so its copy would keep
			// the value from the field initializer.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
				&& t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null stays null here, whether the field holds a string, an array, a list or a
			// serializable class; Unity's serializer does not keep null for these, so its copy
			// would hold an empty string, an empty array or list, or a new instance with default
			// values.
			if (value == null) return null;
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object copy;
				return map.TryGetValue(obj, out copy) ? copy : obj;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine")) return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array array = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) array.SetValue(CopyValue(source.GetValue(i), map, depth), i);
				return array;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth));
				return list;
			}
			if (depth >= MaxDepth) return null;
			object nested = t.GetConstructor(Fields, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, nested, t, map, depth + 1);
			return nested;
		}
	}
}
