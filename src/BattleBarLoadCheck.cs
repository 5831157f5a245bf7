/*
 * Shows the armor and upgrade badges when InventorySystem reports something available. Each badge
 * is kept up across disable and re-enable until the shop's CheckArmor or CheckUpgrade event fires.
 */
using UnityEngine;

public class BattleBarLoadCheck : MonoBehaviour {
	public GameObject ArmorCrit;
	public GameObject UpgradeCrit;

	bool armorinshow=false;
	bool upgradeinshow=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		ShopScripts.CheckArmor += CheckArmor;
		PowerUpShop.CheckUpgrade += CheckUpgrade;

		// A flag already set reshows its badge without asking InventorySystem again. OnDisable
		// hides the badges but keeps the flags.
		if (armorinshow) {
			ArmorCrit.SetActive(true);
		}
		else if (InventorySystem.Instance.ArmorAvailable) {
			ArmorCrit.SetActive(true);
			armorinshow=true;
		}

		if (upgradeinshow){
			UpgradeCrit.SetActive(true);
		}
		else if (InventorySystem.Instance.UpgradeAvailable) {
			UpgradeCrit.SetActive(true);
			upgradeinshow=true;
		}
	}

	void OnDisable(){
		ArmorCrit.SetActive(false);
		UpgradeCrit.SetActive(false);
		ShopScripts.CheckArmor -= CheckArmor;
		PowerUpShop.CheckUpgrade -= CheckUpgrade;
		
	}

	void CheckUpgrade(){
		if (upgradeinshow) {
			upgradeinshow=false;
			UpgradeCrit.SetActive(false);
		}
	}

	void CheckArmor(){
		if (armorinshow) {
			armorinshow=false;
			ArmorCrit.SetActive(false);
		}
	}
}
