using UnityEngine;

public class PowerUpShop : MonoBehaviour {

	public static System.Action CheckUpgrade;

	/// <summary>
	/// Opening the power-up shop tells the battle bar that the upgrade has been seen.
	/// </summary>
	void OnEnable(){
		if (CheckUpgrade != null) {
			CheckUpgrade();
		}
	}
}
