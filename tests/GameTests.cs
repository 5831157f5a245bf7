/*
 * Tests the scripts in the built scene under xUnit, which makes a new instance, and so runs the
 * constructor, for each test. The constructor gives every test an empty save folder, an unpaid
 * receipt, captured console output and a freshly built scene, then runs one frame so that Start
 * has run. Tests then call scripts directly or run frames, and check FSM variables, the recorded
 * Engine.Changes and the printed text.
 */
using System;
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	/// <summary>
	/// Static, so one service answers all tests; it remembers linked receipts across them, which is
	/// why tests link with fresh GUIDs.
	/// </summary>
	static readonly string Service = LinkService.Start();
	readonly StringWriter output = new StringWriter();

	public GameTests(){
		// A fresh folder per test keeps a link saved by one test from being found by DataManager
		// in another.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		PurchaseManager.Instance.Receipt = string.Empty;
		Console.SetOut(output);
		Scene.Build(Service);
		Frames(1);
	}

	static T Get<T>(string name) => Scene.Objects[name].GetComponent<T>();
	static bool Shown(string name) => Scene.Objects[name].activeSelf;
	/// <summary>
	/// FindFsmInt makes the variable on first use, so before any write this reads 0.
	/// </summary>
	static int Screen() => FsmVariables.GlobalVariables.FindFsmInt("ScreenState").Value;

	static void Frames(int count){
		for (int i = 0; i < count; i++) Engine.RunFrame();
	}

	[Fact]
	public void MenuButtonSwitchesScreen(){
		ChangeScreen.Change(2);
		Assert.Equal(2, Screen());
		Assert.Equal(new[] { "RUNSWITCH" }, Get<PlayMakerFSM>("Screens").Events);
		Assert.Equal("GAnalytics screen: Startup\nGAnalytics screen: Battle\n", output.ToString());
	}

	[Theory]
	[InlineData(0, 8)]
	[InlineData(1, 0)]
	[InlineData(3, 0)]
	[InlineData(4, 0)]
	[InlineData(8, 0)]
	[InlineData(2, 2)]
	public void BackKeyFollowsTable(int from, int to){
		// Escape from screen 0 goes to 8, from 2 stays at 2, and from 1, 3, 4 or 8 returns to 0;
		// RUNSWITCH is expected only when the screen changes, and the MainMenu report only on
		// reaching 0.
		FsmVariables.GlobalVariables.FindFsmInt("ScreenState").Value = from;
		Input.keyUp = KeyCode.Escape;
		// One frame is enough, because RunFrame clears the key after it.
		Frames(1);
		Assert.Equal(to, Screen());
		Assert.Equal(from != to, Get<PlayMakerFSM>("Screens").Events.Contains("RUNSWITCH"));
		Assert.Equal(to == 0, output.ToString().Contains("MainMenu"));
	}

	[Fact]
	public void BattleScreenSetsRequestedState(){
		Get<ChangeBattleScreen>("BattleScreens").UpdateScreen(3);
		Assert.Equal(3, Get<PlayMakerFSM>("BattleScreens").FsmVariables.FindFsmInt("RequestedState").Value);
		Assert.Equal(new[] { "RUNSWITCH" }, Get<PlayMakerFSM>("BattleScreens").Events);
	}

	/// <summary>
	/// Runs 50 frames, one second of game time, in which the service must answer and the panel
	/// reach step 4; each frame waits up to 100 milliseconds of real time for the request.
	/// </summary>
	string Link(string user, string receipt){
		PurchaseManager.Instance.Receipt = receipt;
		Scene.Objects["LinkPanel"].SetActive(true);
		Get<InputField>("User").text = user;
		Get<InputField>("Password").text = "pw";
		Get<AqwLinkManager>("LinkPanel").Login();
		Frames(50);
		Assert.Equal(4, Get<AqwLinkManager>("LinkPanel").CurrentStep);
		return Get<Text>("ResultText").text;
	}

	[Fact]
	public void LinkIsSavedAndOpensOnStepFourInALaterRun(){
		Assert.StartsWith("Success!", Link("bob", Guid.NewGuid().ToString()));
		Assert.Equal("/webapi/LinkToAQW", LinkService.LastUrl.PathAndQuery);
		Assert.True(Shown("ArmorOwned"));
		Assert.False(Shown("TryAgain"));
		// A new scene over the same save folder: DataManager's Awake reads the saved link, so the
		// panel opens on step 4.
		Scene.Build(Service);
		Scene.Objects["LinkPanel"].SetActive(true);
		Assert.True(Shown("Step4"));
		Assert.Equal("This game is already linked to an AQW account", Get<Text>("ResultText").text);
	}

	[Theory]
	[InlineData("", "paid", null, "Fields cannot be emtpy", true)]
	[InlineData("bob", "", null, "You must purchase the 3X multiplier", false)]
	[InlineData("bob", "paid", "http://127.0.0.1:1/webapi/", "Connection refused", true)]
	[InlineData("bob", "linked twice", null, "This purchase has already linked", true)]
	public void FailedLinkShowsWhy(string user, string receipt, string url, string message, bool retry){
		// A null url means the working service; port 1 on loopback has no listener, so the
		// connection is refused.
		Get<AqwLinkManager>("LinkPanel").ServiceUrl = url ?? Service;
		// A receipt that has linked an account once is refused the second time.
		if (receipt == "linked twice") {
			receipt = Guid.NewGuid().ToString();
			Link(user, receipt);
		}
		Assert.StartsWith(message, Link(user, receipt));
		Assert.Equal(retry, Shown("TryAgain"));
	}

	[Fact]
	public void MusicStartsEffectsPlayAndBackgroundCrossFades(){
		Frames(2);
		Assert.Equal("OppressiveGloom", Get<AudioSource>("MusicA").clip.name);
		Get<AudioLoader>("AudioLoader").PlayFX(1);
		Assert.Equal("AttackSwish1", Get<AudioSource>("Effects").clip.name);
		// The cross-fade swaps the two sources, so the new background plays on MusicB and MusicA
		// is the one faded out and stopped.
		Get<AudioLoader>("AudioLoader").CrossBG(2);
		Frames(13);
		Assert.InRange(Get<AudioSource>("MusicB").volume, 0.4f, 0.6f);
		Frames(13);
		Assert.Equal("BattleOn", Get<AudioSource>("MusicB").clip.name);
		Assert.Equal(1f, Get<AudioSource>("MusicB").volume);
		Assert.False(Get<AudioSource>("MusicA").isPlaying);
	}

	[Fact]
	public void KillLoopStopsOnlyThatLoopAndKillAllLoopsTheRest(){
		AudioManager.KillLoop("fireloop");
		Assert.False(Get<AudioSource>("fireloop").isPlaying);
		// KillLoop destroys the loop's object, which Destroy records as gone.
		Assert.Contains(("fireloop", "gone"), Engine.Changes);
		Assert.True(Get<AudioSource>("RuneLoop").isPlaying);
		AudioManager.KillAllLoops();
		Assert.Contains(("RuneLoop", "gone"), Engine.Changes);
	}

	[Fact]
	public void DisabledLoopIgnoresKills(){
		Scene.Objects["RuneLoop"].SetActive(false);
		AudioManager.KillAllLoops();
		Assert.True(Get<AudioSource>("RuneLoop").isPlaying);
		Assert.DoesNotContain(("RuneLoop", "gone"), Engine.Changes);
	}

	[Fact]
	public void ShopsClearBattleBarFlagsAndAShownFlagStaysAfterReEnable(){
		Assert.True(Shown("ArmorCrit") && Shown("UpgradeCrit"));
		Scene.Objects["Shop"].SetActive(true);
		Assert.False(Shown("ArmorCrit"));
		Get<InventorySystem>("Inventory").UpgradeAvailable = false;
		Scene.Objects["BattleBar"].SetActive(false);
		Assert.False(Shown("UpgradeCrit"));
		Scene.Objects["BattleBar"].SetActive(true);
		Assert.True(Shown("UpgradeCrit"));
		Scene.Objects["PowerUpShop"].SetActive(true);
		Assert.False(Shown("UpgradeCrit"));
	}

	[Fact]
	public void BattleButtonStateShowsMeter(){
		DataManager.Instance.Meter = 3.5f;
		Get<Animator>("BattleButton").EnterState("idle");
		Assert.Equal("3.5", Get<Text>("Meter").text);
	}

	[Fact]
	public void RunnerMovesAlongTheGround(){
		// Together with the constructor's frame this makes 50 frames, one second at speed 2, so x
		// reaches 2; y stays on the ground's top at -0.5.
		Frames(49);
		Vector3 position = Scene.Objects["Prisalia"].transform.position;
		Assert.Equal(2f, position.x, 2);
		Assert.Equal(-0.5f, position.y);
		Assert.Equal("hit at: 0/ Ground", Get<Text>("HitText").text);
	}

	[Theory]
	[InlineData(CharController.MovingStatus.moving, -5f)]
	[InlineData(CharController.MovingStatus.idle, 0f)]
	public void RunnerWithNoGroundFallsOnlyWhileMoving(CharController.MovingStatus status, float fall){
		Scene.Objects["Ground"].SetActive(false);
		var runner = Get<CharController>("Prisalia");
		runner.CharacterMovingStatus = status;
		float y = runner.transform.position.y;
		Frames(50);
		// While moving with no ground, gravity 5 for one second lowers y by 5; while idle, y does
		// not change.
		Assert.Equal(y + fall, runner.transform.position.y, 2);
		Assert.Equal("No Hit", Get<Text>("HitText").text);
	}

	[Fact]
	public void PrisaliaStatesSetAnimatorAndFsm(){
		var animator = Get<Animator>("Prisalia");
		animator.SetTrigger("attack2");
		animator.EnterState("spcStart");
		Assert.True(Get<PlayMakerFSM>("Prisalia").FsmVariables.GetFsmBool("InAttack").Value);
		Assert.False(animator.GetBool("attack2"));
		Assert.True(animator.GetBool("InSpecial"));
		Assert.Equal(2, animator.GetInteger("charstate"));
		Assert.False(animator.GetBool("resetSpecial"));
		animator.SetTrigger("RunSpecial");
		animator.EnterState("spcEnd");
		Assert.Contains(("Prisalia InAttack", "False"), Engine.Changes);
		Assert.True(animator.GetBool("resetSpecial"));
		Assert.Equal(1, animator.GetInteger("charstate"));
		Assert.True(animator.GetBool("RunSpecial"));
		animator.EnterState("other");
		Assert.False(animator.GetBool("InSpecial"));
		Assert.False(animator.GetBool("RunSpecial"));
	}

	[Fact]
	public void LargeFlashTurnsRedThenWhiteThreeTimes(){
		Get<RedFlash>("Prisalia").LargeFlash();
		// 25 frames are half a second of game time.
		Frames(25);
		string red = Color.red.ToString(), white = Color.white.ToString();
		Assert.Equal(new[] { red, white, red, white, red, white }, Engine.Changes.Where(c => c.key == "Prisalia color").Select(c => c.value));
	}

	[Fact]
	public void AnimationEventsRenameSpawnClawAndRaiseSpeed(){
		var events = Get<ChangeName>("Prisalia");
		events.ChangeThisName("Hero");
		Assert.Equal("Hero", Scene.Objects["Prisalia"].name);
		events.HitClaw();
		// The clone's name comes from the stub's Instantiate, which appends "(Clone)" to the
		// original's name.
		Assert.Contains(("miniClawBase(Clone) position", events.transform.position.ToString()), Engine.Changes);
		int raised = 0;
		ChangeName.MoreSpeed = () => raised++;
		events.IncreaseSpeed();
		ChangeName.MoreSpeed = null;
		// With MoreSpeed null the second call raises nothing, so the count stays at 1.
		events.IncreaseSpeed();
		Assert.Equal(1, raised);
	}
}
