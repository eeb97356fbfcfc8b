// Stand-in for the Facebook SDK's namespace Facebook.Unity: Equipment.cs only names it in a `using`,
// and C# only knows a namespace that declares a type, so this empty class makes the namespace exist.
namespace Facebook.Unity
{
	internal static class FB
	{
	}
}
