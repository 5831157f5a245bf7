// The start: builds the scene as Unity would load it and plays the Unity player's part. Each line of standard input
// is the player's input; a second of frames follows, then each thing that changed is printed with its values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The link service starts first because Build hands its loopback address to the link panel; the
// first Second then runs Start on every active script before any input is read.
Scene.Build(LinkService.Start());
Second();
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		// Runs of spaces are dropped, so two spaces between words split the same way as one.
		Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	} catch (Exception e) {
		// A method called through Act arrives wrapped by reflection, so the inner exception
		// carries the useful message; an error does not end the loop, and the second of frames
		// still follows.
		Console.WriteLine((e.InnerException ?? e).Message);
	}
	Second();
}

static void Play(string[] words){
	if (words.Length == 0) return;
	// A single word naming a key stands for that key being released; RunFrame clears it after the
	// next frame, so GetKeyUp sees it exactly once.
	if (words.Length == 1 && Enum.TryParse(words[0], out KeyCode key)) {
		Input.keyUp = key;
		return;
	}
	// What an FSM action raises.
	if (words[0] == "KillLoop" && words.Length == 2) AudioManager.KillLoop?.Invoke(words[1]);
	else if (words[0] == "KillAllLoops") AudioManager.KillAllLoops?.Invoke();
	else if (!Scene.Objects.TryGetValue(words[0], out GameObject g) || words.Length < 2) Console.WriteLine("No object " + words[0] + " to act on");
	else Act(g, words[1], words.Skip(2).ToArray());
}

static void Act(GameObject g, string action, string[] args){
	switch (action) {
	case "on":
	case "off":
		g.SetActive(action == "on");
		return;
	case "text":
		// Words are joined by single spaces, so the typed spacing inside the text is not kept.
		g.GetComponent<InputField>().text = string.Join(" ", args);
		return;
	case "state":
		g.GetComponent<Animator>().EnterState(string.Join(" ", args));
		return;
	}
	// A button or an animation event calling a public method.
	foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>())
		foreach (MethodInfo m in c.GetType().GetMethods())
			if (m.Name == action && m.GetParameters().Length == args.Length) {
				// Each word is converted to its parameter's type with the invariant culture, so
				// "0.5" reads as one half in any locale; a word that cannot convert throws, and
				// the main loop prints why.
				m.Invoke(c, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				return;
			}
	Console.WriteLine(g.name + " has no method " + action + " taking " + args.Length + " arguments");
}

// A long run of values is shortened to its first and last.
static void Second(){
	// Math.Round(1 / 0.02) gives 50 frames, one second of game time.
	for (int i = 0; i < Math.Round(1 / Time.deltaTime); i++) Engine.RunFrame();
	foreach (string key in Engine.Changes.Select(c => c.key).Distinct()) {
		List<string> values = Engine.Changes.Where(c => c.key == key).Select(c => c.value).ToList();
		// Five or more values for one key, such as 1, 0.8, 0.6, 0.4, 0.2, print as "1 ... 0.2"; up
		// to four are all listed.
		Console.WriteLine("  " + key + ": " + (values.Count > 4 ? values[0] + " ... " + values[^1] : string.Join(", ", values)));
	}
	// Cleared so that the next second prints only its own changes.
	Engine.Changes.Clear();
}

/// <summary>The scene: every script of src/ on its objects, with its fields wired as the editor would.</summary>
public static class Scene {
	/// <summary>
	/// Keyed by name, so Make with a name already used replaces the earlier entry.
	/// </summary>
	public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Objects named here stay inactive after Build until input or a test turns them on.
	/// </summary>
	static readonly string[] hidden = { "ArmorOwned", "ArmorCrit", "UpgradeCrit", "Shop", "PowerUpShop", "LinkPanel", "Step1", "Step2", "Step3", "Step4", "TryAgain" };

	// Made inactive, so that the fields are wired before Awake.
	static GameObject Make(string name){
		var g = new GameObject(name);
		g.SetActive(false);
		Objects[name] = g;
		return g;
	}

	static T Add<T>(string name) where T : Component, new(){
		return Make(name).AddComponent<T>();
	}

	public static void Build(string serviceUrl){
		Engine.NewScene();
		Objects.Clear();
		Add<PlayMakerFSM>("Screens").gameObject.AddComponent<ChangeScreen>();
		Add<PlayMakerFSM>("BattleScreens").gameObject.AddComponent<ChangeBattleScreen>();
		Add<DataManager>("DataManager").MeterText = Add<Text>("Meter");
		var inventory = Add<InventorySystem>("Inventory");
		inventory.ArmorAvailable = inventory.UpgradeAvailable = true;
		Add<GoldModal>("GoldModal").ArmorOwned = Make("ArmorOwned");

		var audio = Add<AudioManager>("AudioManager");
		audio.Music = Add<AudioSource>("MusicA");
		audio.FadeMusic = Add<AudioSource>("MusicB");
		audio.FX = Add<AudioSource>("Effects");
		Add<AudioLoader>("AudioLoader");
		foreach (string loop in new[] { "fireloop", "RuneLoop" }) {
			var source = Add<AudioSource>(loop);
			source.clip = Resources.Load<AudioClip>("Audio/" + loop);
			source.Play();
			source.gameObject.AddComponent<AudioFXLoop>().Init(loop);
		}

		var bar = Add<BattleBarLoadCheck>("BattleBar");
		bar.ArmorCrit = Make("ArmorCrit");
		bar.UpgradeCrit = Make("UpgradeCrit");
		Add<ShopScripts>("Shop");
		Add<PowerUpShop>("PowerUpShop");

		var link = Add<AqwLinkManager>("LinkPanel");
		link.ServiceUrl = serviceUrl;
		link.step1 = Make("Step1");
		link.step2 = Make("Step2");
		link.step3 = Make("Step3");
		var results = Add<AqwLinkResults>("Step4");
		link.step4 = results.gameObject;
		results.ResultText = Add<Text>("ResultText");
		results.TryAgain = Make("TryAgain");
		link.usr = Add<InputField>("User");
		link.pwd = Add<InputField>("Password");

		Add<Animator>("BattleButton").behaviours.Add(new BattleButtonCheck());
		var runner = Add<CharController>("Prisalia");
		runner.speed = 2f;
		runner.gravity = 5f;
		runner.hitText = Add<Text>("HitText");
		GameObject prisalia = runner.gameObject;
		prisalia.AddComponent<SpriteRenderer>();
		prisalia.AddComponent<RedFlash>();
		prisalia.AddComponent<ChangeName>();
		prisalia.AddComponent<PlayMakerFSM>();
		prisalia.AddComponent<Animator>().behaviours.AddRange(new StateMachineBehaviour[] { new PrisaliaAttackCheck(), new PrisaliaClearAttacks(), new PrisaliaClearSpecial(), new PrisaliaSwitchState() });
		var ground = Add<BoxCollider2D>("Ground");
		// With its centre at (100, -1), the ground spans x from -25 to 225 and y from -1.5 to
		// -0.5, so its top is at y = -0.5.
		ground.size = new Vector2(250f, 1f);
		ground.transform.position = new Vector3(100f, -1f, 0f);
		ground.gameObject.layer = LayerMask.NameToLayer("Ground");

		// Awake and OnEnable run only here, once every field of the scene has been set.
		foreach (GameObject g in Objects.Values)
			if (!hidden.Contains(g.name)) g.SetActive(true);
		// Drops the added and shown notes of the setup so they are not printed as changes.
		Engine.Changes.Clear();
	}
}
