/*
 * After TestGame.Start logs in, adding Spin then HealthBoost must give a 1.1 health multiplier and
 * 110 max health.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void LoginLoadsTheDataAndAHealthPickRaisesTheControllersMultiplier()
	{
		TestGame.Start();
		Assert.True(PlayfabManager.instance.isDataLoaded);
		SkillTree tree = Scene.player.mySkillTree;
		tree.AddSkill(SkillType.Spin);
		tree.AddSkill(SkillType.HealthBoost);
		Assert.Equal(1.1f, Scene.player.skillBoostHealth, 4);
		Assert.Equal(110f, Scene.playerBlob.maxHealth, 3);
	}
}
