using UnityEngine;

public class ShopScripts : MonoBehaviour {

	public static System.Action CheckArmor;

	/// <summary>
	/// Opening the shop tells the battle bar that the armor has been seen.
	/// </summary>
	void OnEnable(){
		if (CheckArmor != null) {
			CheckArmor();
		}
	}
}
