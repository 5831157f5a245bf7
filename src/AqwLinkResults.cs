using UnityEngine;
using UnityEngine.UI;

public class AqwLinkResults : MonoBehaviour {

	public Text ResultText;
	public GameObject TryAgain;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears the panel before any Init call so stale text and the retry button never show.
	/// </summary>
	void Awake(){
		ResultText.text=string.Empty;
		TryAgain.SetActive (false);
	}

	/// <summary>
	/// ShowButton controls whether the retry button appears.
	/// </summary>
	public void Init(string txt, bool ShowButton){
		ResultText.text = txt;
		TryAgain.SetActive (ShowButton);
	}
}
