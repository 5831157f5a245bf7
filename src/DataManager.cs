using UnityEngine;
using UnityEngine.UI;

public class DataManager : MonoBehaviour {

	public static DataManager Instance;

	public bool MadeAQWLink;
	public float Meter;
	public Text MeterText;

	/// <summary>
	/// Restores the link that AqwLinkManager saved in an earlier run.
	/// </summary>
	void Awake(){
		Instance = this;
		if (ES2.Exists ("Misc.jo?tag=aqw")) {
			MadeAQWLink = ES2.Load<bool> ("Misc.jo?tag=aqw");
		}
	}

	public void UpdateMeter(){
		MeterText.text = Meter.ToString ();
	}
}
