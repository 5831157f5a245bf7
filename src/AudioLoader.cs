/*
 * Registers every named audio clip with EventManager under numeric IDs, then starts background
 * track 1. Each AudioManager.AudioType has its own ID range: bg uses 1 and 2, and fx uses 1 to 41.
 * PlayFX and CrossBG take those IDs, so PlayFX(7) plays "GoldGet" and CrossBG(2) fades to
 * "BattleOn". Instance is assigned in Awake, so the last AudioLoader to wake is the one reachable
 * statically.
 */
using UnityEngine;
using System.Collections;

public class AudioLoader : MonoBehaviour {

	public static AudioLoader Instance;

	// Use this for initialization
	void Start () {
		StartCoroutine ("loadaudio");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake(){
		Instance = this;
	}

	IEnumerator loadaudio(){
		// Waits one frame before registering, so the registrations run after the Start calls of
		// the objects already in the scene.
		yield return null;
		EventManager.Audio_AddClip(1,"OppressiveGloom",AudioManager.AudioType.bg);
		EventManager.Audio_AddClip(2,"BattleOn",AudioManager.AudioType.bg);
		// The fx IDs 1 and 2 both name "AttackSwish1", so either ID plays the same clip.
		EventManager.Audio_AddClip(1, "AttackSwish1",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(2, "AttackSwish1",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(3, "fireball",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(4, "ContinueRun",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(5, "Dragon_Roar",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(6, "Explosion",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(7, "GoldGet",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(8, "Special-Use",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(9, "Prisalia-Die",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(10, "hit1",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(11, "hit2",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(12, "hitSpin",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(13, "hitSpin2",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(14, "Shatter1",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(15, "Shatter2",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(16, "Special-Use2",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(17, "Special-Unlocked",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(18, "Laugh08",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(19, "abominationDeath",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(20, "AbonimationGrunt",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(21, "BarrelBreak",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(22, "CaveLoop4",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(23, "characterHit",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(24, "deathStinger",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(25, "dracRoar",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(26, "enemyhit",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(27, "fireloop",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(28, "fireloop2",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(29, "funeral",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(30, "heart",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(31, "jump",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(32, "magnet",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(33, "shield",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(34, "splat",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(35, "UIButtonClick",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(36, "UICancelButton",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(37, "UIMenuEnter",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(38, "UIMoreGold",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(39, "RuneLoop",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(40, "spcLoop",AudioManager.AudioType.fx);
		EventManager.Audio_AddClip(41, "Conjure",AudioManager.AudioType.fx);
		
		// Yields one more frame between registration and playback, so the first background track
		// starts a frame after the clips are added.
		yield return null;
		EventManager.Audio_PlayClip(1, AudioManager.AudioType.bg,1f);
		
	}

	public void PlayFX(int i){
		EventManager.Audio_PlayClip(i, AudioManager.AudioType.fx, 1f);
	}

	/// <summary>
	/// Crossfades to the background clip with this bg ID, passing .5f to
	/// EventManager.Audio_CrossFade.
	/// </summary>
	public void CrossBG(int i){
		EventManager.Audio_CrossFade (i, .5f);
	}
}
