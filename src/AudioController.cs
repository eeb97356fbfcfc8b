using UnityEngine;

/// <summary>
/// Sound requests by name; playing them is the host's work, so the last request is kept for it.
/// </summary>
public static class AudioController
{
	public static string lastPlayed;
	/// <summary>
	/// Where the last sound was played; zero for sounds without a position.
	/// </summary>
	public static Vector3 lastPosition;

	public static void Play(string a_name)
	{
		Play(a_name, Vector3.zero);
	}

	public static void Play(string a_name, Vector3 a_position)
	{
		lastPlayed = a_name;
		lastPosition = a_position;
	}
}
