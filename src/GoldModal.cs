/*
 * Stores itself in Awake; setOwned shows the ArmorOwned object.
 */
using UnityEngine;

public class GoldModal : MonoBehaviour {

	public static GoldModal Instance;

	public GameObject ArmorOwned;

	void Awake(){
		Instance = this;
	}

	public void setOwned(){
		ArmorOwned.SetActive (true);
	}
}
