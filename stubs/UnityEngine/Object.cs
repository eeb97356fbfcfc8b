// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
// A destroyed object compares equal to null and converts to false, as in Unity.
// Instantiate copies the whole object tree with its serialized fields, re-points references into the
// copied tree at their copies, then wakes the copy. Destroy is carried out at the end of the frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object a_object)
		{
			return !IsNull(a_object);
		}

		private static bool IsNull(Object a_object)
		{
			return ReferenceEquals(a_object, null) || a_object.destroyed;
		}

		public static bool operator ==(Object a_left, Object a_right)
		{
			bool leftNull = IsNull(a_left), rightNull = IsNull(a_right);
			if (leftNull || rightNull) return leftNull && rightNull;
			return ReferenceEquals(a_left, a_right);
		}

		public static bool operator !=(Object a_left, Object a_right)
		{
			return !(a_left == a_right);
		}

		public override bool Equals(object a_other)
		{
			return a_other == null ? destroyed : ReferenceEquals(this, a_other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static T Instantiate<T>(T a_original) where T : Object
		{
			return Clone(a_original, null, false, null, null);
		}

		public static T Instantiate<T>(T a_original, Transform a_parent) where T : Object
		{
			return Clone(a_original, a_parent, false, null, null);
		}

		public static T Instantiate<T>(T a_original, Transform a_parent, bool a_instantiateInWorldSpace) where T : Object
		{
			return Clone(a_original, a_parent, a_instantiateInWorldSpace, null, null);
		}

		public static T Instantiate<T>(T a_original, Vector3 a_position, Quaternion a_rotation) where T : Object
		{
			return Clone(a_original, null, true, a_position, a_rotation);
		}

		public static T Instantiate<T>(T a_original, Vector3 a_position, Quaternion a_rotation, Transform a_parent) where T : Object
		{
			return Clone(a_original, a_parent, true, a_position, a_rotation);
		}

		public static void Destroy(Object a_object)
		{
			Destroy(a_object, 0f);
		}

		public static void Destroy(Object a_object, float a_delay)
		{
			if (!IsNull(a_object))
			{
				Engine.destroyQueue.Add(new KeyValuePair<Object, float>(a_object, Time.time + a_delay));
			}
		}

		private static T Clone<T>(T a_original, Transform a_parent, bool a_worldSpace, Vector3? a_position, Quaternion? a_rotation) where T : Object
		{
			// Unity throws an ArgumentException with this message; this stub throws UnityException
			// instead.
			if (IsNull(a_original)) throw new UnityException("The Object you want to instantiate is null.");
			GameObject source = a_original is Component ? ((Component)(Object)a_original).gameObject : a_original as GameObject;
			if (source == null)
			{
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject(a_original.GetType());
				CopyFields(a_original, copy, new Dictionary<Object, Object>());
				copy.name = a_original.name + "(Clone)";
				return (T)copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			root.transform.SetParent(a_parent, a_worldSpace && a_position == null);
			if (a_position != null)
			{
				root.transform.position = a_position.Value;
				root.transform.rotation = a_rotation.Value;
			}
			Engine.Activate(root);
			return (T)map[a_original];
		}

		private static GameObject CopyTree(GameObject a_source, Dictionary<Object, Object> a_map)
		{
			var copy = new GameObject(a_source.name, false);
			copy.layer = a_source.layer;
			copy.activeSelfValue = a_source.activeSelfValue;
			Transform from = a_source.transform, to = copy.transform;
			if (from is RectTransform)
			{
				to = copy.ReplaceTransform(new RectTransform());
				CopyFields(from, to, a_map);
			}
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			a_map[a_source] = copy;
			a_map[from] = to;
			foreach (Component component in a_source.components)
			{
				if (component is Transform) continue;
				var componentCopy = (Component)System.Activator.CreateInstance(component.GetType(), true);
				componentCopy.gameObject = copy;
				copy.components.Add(componentCopy);
				a_map[component] = componentCopy;
			}
			for (int i = 0; i < from.childCount; i++)
			{
				GameObject child = CopyTree(from.GetChild(i).gameObject, a_map);
				child.transform.SetParent(to, false);
			}
			return copy;
		}

		/// <summary>
		/// Copies what Unity serializes: public or [SerializeField] fields of game types, and every field of
		/// the engine's own components; bookkeeping fields of the engine base classes are left alone.
		/// </summary>
		private static void CopyFields(object a_from, object a_to, Dictionary<Object, Object> a_map)
		{
			for (System.Type type = a_from.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				if (type == typeof(Object) || type == typeof(Component) || type == typeof(MonoBehaviour) || type == typeof(Transform)) continue;
				bool allFields = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly) continue;
					if (!allFields && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					object value;
					if (Convert(field.GetValue(a_from), a_map, out value)) field.SetValue(a_to, value);
				}
			}
		}

		private static bool Convert(object a_value, Dictionary<Object, Object> a_map, out object a_result)
		{
			a_result = a_value;
			// A null field value is copied as null here. Unity's serializer never keeps null in a
			// field whose type is a custom [Serializable] class, so a Unity clone gets a new
			// default instance there.
			if (a_value == null || a_value is string || a_value.GetType().IsValueType) return true;
			Object engineObject = a_value as Object;
			if (!ReferenceEquals(engineObject, null))
			{
				Object mapped;
				if (a_map.TryGetValue(engineObject, out mapped)) a_result = mapped;
				return true;
			}
			System.Type type = a_value.GetType();
			if (a_value is System.Array)
			{
				var source = (System.Array)a_value;
				var array = System.Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element;
					if (Convert(source.GetValue(i), a_map, out element)) array.SetValue(element, i);
				}
				a_result = array;
				return true;
			}
			if (a_value is IList && type.IsGenericType || a_value is IList && type.BaseType != null && type.BaseType.IsGenericType)
			{
				var list = (IList)System.Activator.CreateInstance(type);
				foreach (object item in (IList)a_value)
				{
					object element;
					list.Add(Convert(item, a_map, out element) ? element : null);
				}
				a_result = list;
				return true;
			}
			if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
					? System.Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(a_value, copy, a_map);
				a_result = copy;
				return true;
			}
			return false;
		}
	}
}
