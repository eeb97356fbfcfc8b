using UnityEngine;

/// <summary>
/// The spin's range circle under the charging player; scaled so that its diameter is the spin's
/// diameter.
/// </summary>
public class CircleIndicator : MonoBehaviour
{
	private Controller owner;
	/// <summary>
	/// The spin charge (currentCharge - 1) whose radii this circle shows.
	/// </summary>
	private int chargeIndex;

	public void Initialise(Controller a_owner, float a_radius)
	{
		owner = a_owner;
		chargeIndex = owner.mySkillTree.GetChargeSkill().currentCharge - 1;
		SetRadius(a_radius);
	}

	public void OnPlayerLevelUp()
	{
		SpinSkill spin = (SpinSkill)owner.mySkillTree.GetChargeSkill();
		SetRadius(spin.radiusPerChargePerLevel[chargeIndex][owner.level - 1]);
	}

	private void SetRadius(float a_radius)
	{
		transform.localScale = Vector3.one * a_radius * 2f;
	}
}
