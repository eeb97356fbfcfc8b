// Stand-in for Photon PUN (offline mode): PhotonView. The view ID comes from a counter, held outside the
// object so that Instantiate copies get IDs of their own; RPCs run locally at once.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

public class PhotonView : UnityEngine.MonoBehaviour
{
	private static int lastViewID;
	private static readonly ConditionalWeakTable<PhotonView, object> viewIDs = new ConditionalWeakTable<PhotonView, object>();

	public PhotonPlayer owner;
	public object[] instantiationData;

	/// <summary>
	/// IDs here come from one counter starting at 1 and are set on first read; in PUN they are
	/// assigned through PhotonNetwork, or in the editor for scene views.
	/// </summary>
	public int viewID { get { return (int)viewIDs.GetValue(this, a_view => ++lastViewID); } }
	public bool isMine { get { return owner == null || owner.IsLocal; } }

	private void Awake()
	{
		_ = viewID;
	}

	public void RPC(string a_methodName, PhotonTargets a_target, params object[] a_parameters)
	{
		if (a_target != PhotonTargets.Others && a_target != PhotonTargets.OthersBuffered)
		{
			Execute(a_methodName, a_parameters);
		}
	}

	public void RPC(string a_methodName, PhotonPlayer a_targetPlayer, params object[] a_parameters)
	{
		if (a_targetPlayer.IsLocal)
		{
			Execute(a_methodName, a_parameters);
		}
	}

	private void Execute(string a_methodName, object[] a_parameters)
	{
		PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, UnityEngine.Time.time, this);
		bool found = false;
		foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>())
		{
			HashSet<MethodInfo> called = new HashSet<MethodInfo>();
			for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name != a_methodName || !Attribute.IsDefined(method, typeof(PunRPC), true) || !called.Add(method.GetBaseDefinition()))
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					object[] arguments = a_parameters;
					if (parameters.Length == a_parameters.Length + 1 && parameters[parameters.Length - 1].ParameterType == typeof(PhotonMessageInfo))
					{
						arguments = new object[parameters.Length];
						a_parameters.CopyTo(arguments, 0);
						arguments[a_parameters.Length] = info;
					}
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
					found = true;
				}
			}
		}
		if (!found)
		{
			// PUN logs an error for an RPC with no matching method; this stub throws instead.
			throw new MissingMethodException("PhotonView " + viewID + " has no [PunRPC] method " + a_methodName);
		}
	}
}
