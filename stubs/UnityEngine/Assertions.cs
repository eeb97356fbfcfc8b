// Stand-in for the Unity engine's UnityEngine.Assertions namespace, which a script names in a using.
namespace UnityEngine.Assertions
{
	/// <summary>
	/// C# knows a namespace only through a type in it; the scripts call nothing here.
	/// </summary>
	internal static class Assert { }
}
