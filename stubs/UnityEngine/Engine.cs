// Stand-in for the Unity engine's player loop. This is the host-facing part: the example and the tests
// build their scene objects in code, register prefabs and assets by path (as the editor would), and drive
// frames with Tick: it advances Time, runs due Starts, Updates, coroutines and Invokes, then the frame's
// Destroys. Exceptions thrown by a script are logged and the frame goes on, as in Unity.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeatRate;
		}

		/// <summary>
		/// The asset table that Resources.Load and PhotonNetwork.Instantiate read, by path.
		/// </summary>
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>
		/// The folder of the game's placeholder art, copied beside the program.
		/// </summary>
		public static string resourcesFolder = Path.Combine(System.AppContext.BaseDirectory, "Resources");

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly Dictionary<KeyValuePair<System.Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<System.Type, string>, MethodInfo>();

		public static void RegisterAsset(string a_path, Object a_asset)
		{
			assets[a_path] = a_asset;
		}

		/// <summary>
		/// A GameObject that is an asset (a prefab): it is never awoken or ticked. Build its children by
		/// parenting new GameObjects to it before adding their components.
		/// </summary>
		public static GameObject NewPrefab(string a_name)
		{
			var prefab = new GameObject(a_name, false);
			prefab.isAsset = true;
			sceneObjects.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// Runs one frame of a_seconds.
		/// </summary>
		public static void Tick(float a_seconds)
		{
			Time.deltaTime = a_seconds;
			Time.time += a_seconds;
			Time.fixedTime = Time.time;
			Time.frameCount++;
			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour behaviour in live)
			{
				if (!behaviour.started && IsLive(behaviour))
				{
					behaviour.started = true;
					object result = Call(behaviour, "Start");
					if (result is IEnumerator) ((MonoBehaviour)behaviour).StartCoroutine((IEnumerator)result);
				}
			}
			foreach (Behaviour behaviour in live)
			{
				if (behaviour.started && IsLive(behaviour)) Call(behaviour, "Update");
			}
			foreach (Behaviour behaviour in live)
			{
				if (behaviour.started && IsLive(behaviour)) Call(behaviour, "LateUpdate");
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && Time.time >= coroutine.resumeTime) Step(coroutine);
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			foreach (PendingInvoke pending in invokes.ToArray())
			{
				while (invokes.Contains(pending) && pending.time <= Time.time && !pending.owner.destroyed && pending.owner.gameObject.activeInHierarchy)
				{
					if (pending.repeatRate > 0f) pending.time += pending.repeatRate;
					else invokes.Remove(pending);
					Call(pending.owner, pending.method);
				}
			}
			invokes.RemoveAll(pending => pending.owner.destroyed);
			foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
			{
				if (entry.Value <= Time.time)
				{
					destroyQueue.Remove(entry);
					DestroyNow(entry.Key);
				}
			}
		}

		/// <summary>
		/// Destroys every scene object, clears the asset table, coroutines and Invokes, sets Time back to 0 and
		/// reads PlayerPrefs again from its file: the state of a fresh start of the program.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject sceneObject in sceneObjects.ToArray())
			{
				if (sceneObject.transform.parent == null) DestroyNow(sceneObject);
			}
			sceneObjects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			assets.Clear();
			Time.time = Time.deltaTime = Time.fixedTime = 0f;
			Time.frameCount = 0;
			PlayerPrefs.Load();
		}

		private static List<Behaviour> LiveBehaviours()
		{
			var live = new List<Behaviour>();
			foreach (GameObject sceneObject in sceneObjects.ToArray())
			{
				if (!sceneObject.activeInHierarchy) continue;
				foreach (Component component in sceneObject.components.ToArray())
				{
					if (component is Behaviour) live.Add((Behaviour)component);
				}
			}
			return live;
		}

		private static bool IsLive(Behaviour a_behaviour)
		{
			return !a_behaviour.destroyed && a_behaviour.enabled && a_behaviour.gameObject.activeInHierarchy;
		}

		internal static object Call(Component a_target, string a_method)
		{
			var key = new KeyValuePair<System.Type, string>(a_target.GetType(), a_method);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (System.Type type = key.Key; method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				{
					method = type.GetMethod(a_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				}
				methods[key] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(a_target, null);
			}
			catch (TargetInvocationException exception)
			{
				Debug.LogException(exception.InnerException);
				return null;
			}
		}

		internal static void Wake(Component a_component)
		{
			var behaviour = a_component as Behaviour;
			if (behaviour == null) return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.enableSent && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) SendEnable(behaviour);
		}

		internal static void SendEnable(Behaviour a_behaviour)
		{
			a_behaviour.enableSent = true;
			Call(a_behaviour, "OnEnable");
		}

		internal static void SendDisable(Behaviour a_behaviour)
		{
			a_behaviour.enableSent = false;
			Call(a_behaviour, "OnDisable");
		}

		/// <summary>
		/// Wakes an object that has just become active in its hierarchy, and its active children.
		/// </summary>
		internal static void Activate(GameObject a_object)
		{
			if (!a_object.activeInHierarchy) return;
			foreach (Component component in a_object.components.ToArray())
			{
				if (a_object.activeInHierarchy && !component.destroyed) Wake(component);
			}
			foreach (Transform child in a_object.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Activate(child.gameObject);
			}
		}

		/// <summary>
		/// Sends OnDisable through an object that has just left its active hierarchy, and stops its
		/// coroutines.
		/// </summary>
		internal static void Deactivate(GameObject a_object)
		{
			foreach (Component component in a_object.components.ToArray())
			{
				var behaviour = component as Behaviour;
				if (behaviour != null && behaviour.enableSent) SendDisable(behaviour);
				if (component is MonoBehaviour) ((MonoBehaviour)component).StopAllCoroutines();
			}
			foreach (Transform child in a_object.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		internal static void Step(Coroutine a_coroutine)
		{
			if (a_coroutine.owner.destroyed || !a_coroutine.owner.gameObject.activeInHierarchy)
			{
				a_coroutine.done = true;
				return;
			}
			bool more;
			try
			{
				more = a_coroutine.routine.MoveNext();
			}
			catch (System.Exception exception)
			{
				Debug.LogException(exception);
				more = false;
			}
			if (!more)
			{
				a_coroutine.done = true;
				return;
			}
			object yielded = a_coroutine.routine.Current;
			// yield null (or anything else) waits for the next frame.
			a_coroutine.resumeTime = yielded is WaitForSeconds ? Time.time + ((WaitForSeconds)yielded).seconds : System.MathF.BitIncrement(Time.time);
		}


		private static void DestroyNow(Object a_object)
		{
			if (a_object.destroyed) return;
			var gameObject = a_object as GameObject;
			if (gameObject == null)
			{
				var component = (Component)a_object;
				var behaviour = component as Behaviour;
				if (behaviour != null && behaviour.enableSent) SendDisable(behaviour);
				if (behaviour != null && behaviour.awoken) Call(behaviour, "OnDestroy");
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			if (gameObject.activeInHierarchy) Deactivate(gameObject);
			if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
			DestroyTree(gameObject);
		}

		private static void DestroyTree(GameObject a_object)
		{
			foreach (Component component in a_object.components.ToArray())
			{
				var behaviour = component as Behaviour;
				if (behaviour != null && behaviour.awoken) Call(behaviour, "OnDestroy");
				component.destroyed = true;
			}
			a_object.destroyed = true;
			sceneObjects.Remove(a_object);
			invokes.RemoveAll(pending => ReferenceEquals(pending.owner.gameObject, a_object));
			foreach (Transform child in a_object.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
		}
	}
}
