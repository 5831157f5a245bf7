/*
 * Runs a four-panel flow that links this game to a remote account. OnEnable opens step4 if
 * DataManager already records a link, and step1 otherwise. Login checks both fields and starts
 * ConnectToAQW, which posts the user as JSON together with the purchase receipt from
 * PurchaseManager. Every outcome ends on step4, whose AqwLinkResults shows a message and, if
 * asked, a retry button. A success sets MadeAQWLink, which OnEnable reads the next time the panel
 * opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Newtonsoft.Json;

using UnityEngine;

public class AqwLinkManager : MonoBehaviour {
	
	public GameObject step1;
	public GameObject step2;
	public GameObject step3;
	public GameObject step4;

	public InputField usr;
	public InputField pwd;

	public int CurrentStep = 1;

	public string ServiceUrl = "https://www.game-service.example/webapi/";
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable(){
		if (DataManager.Instance.MadeAQWLink) {
			GotoStep (4);
			step4.GetComponent<AqwLinkResults>().Init("This game is already linked to an AQW account", false);
		}else{
			GotoStep (1);
		}
	}

	
	void clearSteps(){
		step1.SetActive (false);
		step2.SetActive (false);
		step3.SetActive (false);
		step4.SetActive (false);
	}
	
	/// <summary>
	/// Hides all four panels first, so at most one is visible afterwards. A value outside 1 to 4
	/// leaves every panel hidden but is still stored in CurrentStep.
	/// </summary>
	public void GotoStep(int i){
		clearSteps ();
		switch (i)
		{
		case 1:
			step1.SetActive(true);
			break;
		case 2:
			step2.SetActive(true);
			break;

		case 3:
			step3.SetActive(true);
			break;
		case 4:
			step4.SetActive(true);
			break;
		}
		CurrentStep = i;
	}

	public void Login(){
		// If either field is empty, no request is made and the result panel opens with the retry
		// button shown.
		if (string.IsNullOrEmpty(usr.text) || string.IsNullOrEmpty (pwd.text)) {
			GotoStep(4);
			step4.GetComponent<AqwLinkResults>().Init("Fields cannot be emtpy", true);
		} else {
			// Step 3 stays visible while the request runs. The reciept field is left empty; the
			// receipt is sent as its own form field instead.
			GotoStep (3);
			AQWuser u=new AQWuser(){
				user=usr.text,
				pwd=pwd.text,
				ip=(Application.platform==RuntimePlatform.Android)? "Android":"iOS",
				reciept=string.Empty
			};
			StartCoroutine("ConnectToAQW",u);
		}
	}

	IEnumerator ConnectToAQW(AQWuser u){
		string aquser	=	JsonConvert.SerializeObject(u);
		bool isandroid	=	Application.platform==RuntimePlatform.Android;
		string reciept	=	PurchaseManager.Instance.ReturnMultiplier ();
		// Without a receipt string, no request is sent and the result appears with the retry
		// button hidden.
		if (!string.IsNullOrEmpty(reciept)){
			// Posted as a form, so the password, passcode and receipt stay out of the URL.
			WWWForm form	=	new WWWForm();
			form.AddField("passcode", "YOUR_PASSCODE");
			form.AddField("jUser", aquser);
			form.AddField("receiptData", reciept);
			form.AddField("isAndroid", isandroid.ToString());
			using WWW www	=	new WWW(ServiceUrl+"LinkToAQW", form);

			yield return www;
			GotoStep (4);
			if (string.IsNullOrEmpty (www.error)) {
				
				FBScoreResponse fb=JsonConvert.DeserializeObject<FBScoreResponse>(www.text);
				// Only status 1 counts as success. Any other status shows the reply's Message with
				// retry, as a transport error does below.
				if (fb.ResponseStatus==1){
					ES2.Save<bool>(true,"Misc.jo?tag=aqw");
					DataManager.Instance.MadeAQWLink=true;
					step4.GetComponent<AqwLinkResults>().Init("Success! You now have Prisalia's Golden Paladin Armor on your AQWorlds account.", false);
					GoldModal.Instance.setOwned();
				}else{
					step4.GetComponent<AqwLinkResults>().Init(fb.Message, true);
				}
			}else{
				step4.GetComponent<AqwLinkResults>().Init(www.error, true);
			}
		}else{
			GotoStep (4);
			step4.GetComponent<AqwLinkResults>().Init("You must purchase the 3X multiplier to link this account. If this is an error, return to the shop and Restore Purchases", false);
		}
		
		yield return null;
		
	}
}

public class FBScoreResponse{
	public string ResponsePassword;
	public int ResponseStatus;
	public string Message;
	public int ID;
}

public class AQWuser{
	public string user;
	public string pwd;
	public string ip;
	public string reciept;
	/// <summary>
	/// Starting every field as an empty string makes unset fields serialize as "" rather than null.
	/// </summary>
	public AQWuser(){
		user=string.Empty;
		pwd=string.Empty;
		ip=string.Empty;
		reciept=string.Empty;
	}
}
