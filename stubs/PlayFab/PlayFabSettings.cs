// Stand-in for the PlayFab SDK's PlayFabSettings, holding the in-memory backend's host settings:
// the title data folder, the events written, and a reset to a fresh backend.
using System;
using System.Collections.Generic;
using System.IO;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleDataFolder = Environment.GetEnvironmentVariable("PLAYFAB_TITLEDATA") ?? Path.Combine(AppContext.BaseDirectory, "TitleData");
		public static readonly List<WriteClientPlayerEventRequest> writtenEvents = new List<WriteClientPlayerEventRequest>();

		public static void ResetBackend()
		{
			writtenEvents.Clear();
			PlayFabClientAPI.Reset();
		}
	}
}
