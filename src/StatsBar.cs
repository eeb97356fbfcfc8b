using UnityEngine;

/// <summary>
/// The bar above a blob; shows one charge bar per charge level its skill can reach.
/// </summary>
public class StatsBar : MonoBehaviour
{
	[SerializeField]
	private GameObject[] chargeBars;

	public void SetChargeBarsActive(int a_count)
	{
		for (int i = 0; i < chargeBars.Length; i++)
		{
			chargeBars[i].SetActive(i < a_count);
		}
	}
}
