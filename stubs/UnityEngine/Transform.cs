// Stand-in for the Unity engine: Transform and RectTransform. Parent and children, local and world
// position and rotation (world position = parent position + parent rotation * local position; scale is
// kept per object and not inherited), Euler angles and Rotate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int a_index)
		{
			return children[a_index];
		}

		public Transform Find(string a_name)
		{
			// Only direct children are searched and the whole name is compared, so a path such as
			// "A/B" matches nothing in this stub, while Unity's Find follows such a path down the
			// hierarchy.
			return children.Find(child => child.name == a_name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void SetParent(Transform a_parent)
		{
			SetParent(a_parent, true);
		}

		public void SetParent(Transform a_parent, bool a_worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = a_parent;
			if (a_parent != null) a_parent.children.Add(this);
			if (a_worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
			if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
			else if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
		}

		public Vector3 position
		{
			// Parent scale is ignored in this stub; Unity scales the local offset by the parent's
			// scale.
			get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * localPosition; }
			set { localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 a_eulers)
		{
			Rotate(a_eulers, Space.Self);
		}

		public void Rotate(Vector3 a_eulers, Space a_relativeTo)
		{
			if (a_relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(a_eulers);
			else rotation = Quaternion.Euler(a_eulers) * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
