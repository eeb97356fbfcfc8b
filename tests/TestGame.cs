using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for each test: an empty engine and backend, PlayerPrefs in a temporary file,
/// then the example's scene, ticked once so that PlayfabManager logs in and hands out the title data.
/// </summary>
public static class TestGame
{
	public static void Fresh()
	{
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".json");
		PlayFab.PlayFabSettings.ResetBackend();
		Engine.Reset();
	}

	public static void Start()
	{
		Fresh();
		Scene.Build();
		Engine.Tick(0.1f);
	}

	public static void Frames(int a_count, float a_seconds = 0.1f)
	{
		for (int i = 0; i < a_count; i++) Engine.Tick(a_seconds);
	}
}
