// Stand-in for Photon PUN (offline mode): marks a method that PhotonView.RPC may call.
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PunRPC : Attribute
{
}
