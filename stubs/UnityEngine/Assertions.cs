// Stand-in for the Unity engine's UnityEngine.Assertions namespace, which a script names in a using.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool a_condition, string a_message = null)
		{
			if (!a_condition) throw new UnityException(a_message ?? "Assertion failed");
		}
	}
}
