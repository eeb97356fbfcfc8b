using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene as the editor would, then ticks frames as the engine would while it logs in,
/// chooses the offline mode and starts it, picks the first skill offered for level 1, holds the attack button
/// past the first charge and lets it go, takes a hit and taps the heal button, printing what each step changed.
/// </summary>
public static class Program
{
	static void Frames(int a_count)
	{
		for (int i = 0; i < a_count; i++) Engine.Tick(0.1f);
	}

	public static void Main()
	{
		Scene.Build();
		Scene.bot.transform.position = new Vector3(1.5f, 0f, 0f);
		Frames(1);
		Console.WriteLine("Logged in as " + PlayfabManager.instance.UserID + ": " + PlayfabManager.instance.storedTitleData_Hide.Count + " title data tables, "
			+ PlayfabManager.instance.catalog.Count + " catalog items, skill tree ready: " + (Scene.player.mySkillTree != null));
		Console.WriteLine("Play button shows the saved mode: " + Scene.gameTypeText.text);

		Scene.playButton.SetGameModeOffline();
		Scene.playButton.StartGame();
		Frames(1);
		Console.WriteLine("Chose offline and started: saved mode " + PlayerPrefs.GetInt("DefaultGameModeSelected") + ", in room " + PhotonNetwork.inRoom
			+ ", game mode " + GameModeManager.instance.gameMode);

		SkillTree tree = Scene.player.mySkillTree;
		Console.WriteLine("Level " + Scene.player.level + ", picks " + tree.skillsToAdd + ", offered skills: " + string.Join(", ", Scene.skillButtons.Where(b => b.gameObject.activeSelf).Select(b => b.labelText.text)));
		Scene.skillButtons[0].OnPointerDown(null);
		Frames(1);
		Scene.skillButtons[0].OnPointerUp(null);
		Console.WriteLine("Tapped the first: skills " + string.Join(", ", tree.activePlayerSkills) + ", picks left " + tree.skillsToAdd
			+ ", charge bars shown " + Scene.playerBlob.statsBar.GetComponentsInChildren<Transform>().Count(t => t.gameObject.activeSelf && t.name.StartsWith("Bar"))
			+ ", sound " + AudioController.lastPlayed);

		ButtonChargeSkill skill = tree.GetChargeSkill();
		AttackButton.instance.OnPointerDown(null);
		int frames = 0;
		for (; skill.currentCharge < 1; frames++) Frames(1);
		Console.WriteLine("Held the attack button " + frames + " frames: " + skill.name + " charge " + skill.currentCharge + " of " + skill.maximumChargeLevel);
		float botHealth = Scene.botBlob.health;
		AttackButton.instance.OnPointerUp(null);
		Frames(3);
		Console.WriteLine("Let go: charge now " + skill.currentCharge + ", bot health " + botHealth + " -> " + Scene.botBlob.health
			+ ", skill uses " + string.Join(", ", LogStashData.Instance.skillUses.Select(p => p.Key + " " + p.Value)));

		Scene.playerBlob.TakeDamage(50f, Scene.bot, Player.DamageTypes.SpikeAttack);
		float health = Scene.playerBlob.health;
		HUDManager.instance.transform.Find("HealButton").GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
		Console.WriteLine("Hit by the bot, then tapped heal: health " + health + " -> " + Scene.playerBlob.health + ", sound " + AudioController.lastPlayed);
	}
}
