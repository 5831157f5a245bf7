/*
 * Holds two availability flags behind a static instance set in Awake.
 */
using UnityEngine;

public class InventorySystem : MonoBehaviour {

	public static InventorySystem Instance;

	public bool ArmorAvailable;
	public bool UpgradeAvailable;

	void Awake(){
		Instance = this;
	}
}
