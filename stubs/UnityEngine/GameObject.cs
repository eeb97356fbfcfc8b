// Stand-in for the Unity engine: GameObject and its components (Component, Behaviour, MonoBehaviour).
// AddComponent wakes the component at once (Awake, then OnEnable) when the object is active in a scene;
// SetActive and Behaviour.enabled send OnEnable/OnDisable as Unity does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;

		public Transform transform { get; private set; }
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string a_name) : this(a_name, true) { }

		public GameObject(string a_name, params System.Type[] a_components) : this(a_name, true)
		{
			foreach (System.Type type in a_components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string a_name, bool a_unused)
		{
			name = a_name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.sceneObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		/// <summary>
		/// Active along the whole parent chain, in a scene (a prefab asset is never active in a hierarchy).
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || destroyed) return false;
				Transform parent = transform.parent;
				return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool a_value)
		{
			if (a_value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = a_value;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		internal Transform ReplaceTransform(Transform a_newTransform)
		{
			Transform old = transform;
			a_newTransform.gameObject = this;
			a_newTransform.localPosition = old.localPosition;
			a_newTransform.localRotation = old.localRotation;
			a_newTransform.localScale = old.localScale;
			foreach (Transform child in old.children) child.parentValue = a_newTransform;
			a_newTransform.children.AddRange(old.children);
			if (old.parent != null)
			{
				old.parent.children[old.parent.children.IndexOf(old)] = a_newTransform;
				a_newTransform.parentValue = old.parent;
			}
			components[components.IndexOf(old)] = a_newTransform;
			transform = a_newTransform;
			return a_newTransform;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type a_type)
		{
			if (typeof(Transform).IsAssignableFrom(a_type))
			{
				return ReplaceTransform((Transform)System.Activator.CreateInstance(a_type, true));
			}
			// Only the first two types of a RequireComponent are added here, while Unity also adds
			// a third type when the attribute names three.
			foreach (RequireComponent require in a_type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (System.Type required in new[] { require.m_Type0, require.m_Type1 })
				{
					if (required != null && GetComponent(required) == null) AddComponent(required);
				}
			}
			var component = (Component)System.Activator.CreateInstance(a_type, true);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy) Engine.Wake(component);
			return component;
		}

		public Component GetComponent(System.Type a_type)
		{
			foreach (Component component in components)
			{
				if (!component.destroyed && a_type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (!component.destroyed && component is T) return (T)(object)component;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component component in components)
			{
				if (!component.destroyed && component is T) found.Add((T)(object)component);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool a_includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(a_includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool a_includeInactive = false)
		{
			var found = new List<T>();
			CollectInChildren(this, a_includeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject a_object, bool a_includeInactive, List<T> a_found)
		{
			if (!a_includeInactive && !a_object.activeSelfValue) return;
			a_found.AddRange(a_object.GetComponents<T>());
			foreach (Transform child in a_object.transform.children.ToArray())
			{
				CollectInChildren(child.gameObject, a_includeInactive, a_found);
			}
		}
	}

	public class Component : Object
	{
		[System.NonSerialized] private GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool a_includeInactive = false) { return owner.GetComponentInChildren<T>(a_includeInactive); }
		public T[] GetComponentsInChildren<T>(bool a_includeInactive = false) { return owner.GetComponentsInChildren<T>(a_includeInactive); }
	}

	public class Behaviour : Component
	{
		private bool enabledValue = true;
		[System.NonSerialized] internal bool awoken;
		[System.NonSerialized] internal bool started;
		[System.NonSerialized] internal bool enableSent;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (gameObject == null || !gameObject.activeInHierarchy || !awoken) return;
				if (value) Engine.SendEnable(this);
				else Engine.SendDisable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator a_routine)
		{
			var coroutine = new Coroutine(this, a_routine);
			Engine.coroutines.Add(coroutine);
			// When the object is inactive, Unity logs an error and starts nothing. This stub
			// instead returns a Coroutine that this first Engine.Step marks done without running
			// any of the routine.
			Engine.Step(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in Engine.coroutines)
			{
				if (coroutine.owner == this) coroutine.done = true;
			}
		}

		public void Invoke(string a_methodName, float a_time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = a_methodName, time = Time.time + a_time, repeatRate = -1f });
		}

		public void InvokeRepeating(string a_methodName, float a_time, float a_repeatRate)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = a_methodName, time = Time.time + a_time, repeatRate = a_repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(pending => pending.owner == this);
		}

		public void CancelInvoke(string a_methodName)
		{
			Engine.invokes.RemoveAll(pending => pending.owner == this && pending.method == a_methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float a_seconds)
		{
			seconds = a_seconds;
		}
	}

	/// <summary>
	/// Engine.Step treats any yielded value other than WaitForSeconds as a one-frame wait. So
	/// yielding a Coroutine resumes on the next frame here, instead of when that coroutine finishes
	/// as in Unity.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour a_owner, IEnumerator a_routine)
		{
			owner = a_owner;
			routine = a_routine;
		}
	}
}
