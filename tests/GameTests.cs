/*
 * Runs the game's scenes headless through Host, one xUnit test per behaviour. Each test starts a
 * scene, sends text commands in order and then checks the shared state: Engine.objects,
 * Engine.labels, the static SpawnTargets counters and _PlayerStats. The helpers below wrap the
 * command strings and the object lookups. The constructor clears saved progress before each test,
 * so only what a test saves itself is read back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job: each loads its scene with play/'s own scene building and drives it through the host's
/// commands, as a player would.
/// </summary>
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one. It deletes the
	/// prefs file, reloads empty stats, selects stage index 0 and fixes the random seed so that
	/// spawns repeat.
	/// </summary>
	public GameTests () {
		File.Delete("PlayerPrefs.txt");
		_PlayerStats.Load();
		_PlayerStats.levelPlaying = 0;
		Random.InitState(7);
	}
	
	/// <summary>
	/// Commands run strictly in order, and each one finishes before the next starts.
	/// </summary>
	static void Run (params string[] commands) {
		foreach (var command in commands) { Host.Command(command); }
	}
	/// <summary>
	/// The one-second wait is needed between shots: a second tap with no wait fires no arrow. The
	/// contact command then lands on the arrow just fired.
	/// </summary>
	static void Shoot (string contact) => Run("wait 1", "tap 240 160", contact);
	static GameObject Find (string name) => Engine.objects.Find(o => o.name == name);
	/// <summary>
	/// Gathers the components of type T from every live object and drops objects that lack one.
	/// </summary>
	static T[] All<T> () => Engine.objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	/// <summary>
	/// Creates a copy of the stage's target prefab at the given index. The tests use index 0 as the
	/// board and index 1 as the frog.
	/// </summary>
	static GameObject Spawn (int target) => (GameObject)Object.Instantiate(Camera.main.GetComponent<SpawnTargets>().targets[target]);
	/// <summary>
	/// The hearts row is the last line of the text dump.
	/// </summary>
	static string Hearts () => Host.Show().Split('\n').Last();
	
	[Fact]
	public void TheCoverFades_AndAButtonLoadsItsSceneOnceTheFadeIsOut () {
		Host.Start();
		Run("wait 1");
		// One second into the fade, volume and cover alpha are each near half.
		Assert.InRange(AudioListener.volume, 0.45f, 0.55f);
		Assert.InRange(Find("Cover").GetComponent<Renderer>().material.color.a, 0.45f, 0.55f);
		// The second click is ignored, so only one sound plays and one load starts.
		Run("wait 1.1", "click Start", "click Start", "wait 1");
		Assert.Single(Find("Start").GetComponent<AudioSource>().played);
		Assert.Equal("Title", Application.loadedLevelName);
		Run("wait 1.1");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Run("wait 2", "click Back", "wait 2.2");
		Assert.Equal("Title", Application.loadedLevelName);
	}
	
	[Fact]
	public void StageSelect_OpensAStageOnceTheOneBeforeIsPlayed () {
		_PlayerStats.hasPlayed[0] = 1;
		_PlayerStats.highScore[0] = 4200;
		_PlayerStats.Save();
		Host.Start("LevelSelect");
		// A score is shown as six zero-padded digits. "------" marks a stage that is open but
		// unplayed, and every stage after it stays Locked.
		Assert.Equal(new[] { "STAGE SELECT", "BACK TO TITLE", "004200", "------", "Locked", "Locked", "Locked", "Locked" }, Engine.labels);
		Assert.True(Find("Stage01").GetComponent<LevelSelectQuad>().medal.activeInHierarchy);
		Assert.False(Find("Stage02").GetComponent<LevelSelectQuad>().medal.activeInHierarchy);
		Assert.Equal("locked", Find("Stage03").GetComponent<Renderer>().material.name);
		Run("click Stage03");
		Assert.False(LoadNextScene.loading);
		// The Stage02 click wins and the later Stage01 click changes nothing. levelPlaying is
		// zero-based, so Stage02 is 1.
		Run("click Stage02", "click Stage01", "wait 2.2");
		Assert.Equal(1, _PlayerStats.levelPlaying);
		Assert.Equal("Stage02", Application.loadedLevelName);
	}
	
	[Fact]
	public void Medals_GoldAboveGoldScore_SilverAboveSilverScore_ElseBronze () {
		// A score equal to goldScore gets silver, which shows that gold needs a score strictly
		// above it.
		int[] scores = { _PlayerStats.goldScore + 1, _PlayerStats.goldScore, _PlayerStats.silverScore };
		for (int i = 0; i < 3; i++) {
			_PlayerStats.hasPlayed[i] = 1;
			_PlayerStats.highScore[i] = scores[i];
		}
		_PlayerStats.Save();
		Host.Start("LevelSelect");
		var medals = new[] { "Stage01", "Stage02", "Stage03" }.Select(n => Find(n).GetComponent<LevelSelectQuad>().medal.GetComponent<Renderer>().material.name);
		Assert.Equal(new[] { "gold", "silver", "bronze" }, medals);
	}
	
	[Fact]
	public void AFinishedStage_IsSaved_AndOnlyABetterScoreReplacesIt () {
		Host.Start("Stage01");
		// The first round scores 50 from the bull's eye and then loses all three lives to water,
		// which saves it.
		Spawn(0);
		Shoot("hit Bull");
		for (int round = 0; round < 2; round++) {
			Shoot("hit Water");
			Shoot("hit Water");
			Shoot("hit Water");
			// As after a restart, only what was saved is left.
			System.Array.Clear(_PlayerStats.highScore);
			System.Array.Clear(_PlayerStats.hasPlayed);
			Host.Start("LevelSelect");
			Assert.Equal(new[] { "000050", "------" }, Engine.labels.Skip(2).Take(2));
			Host.Start("Stage01");
		}
	}
	
	[Fact]
	public void ATapOrATouchOnTheGrid_FiresOneArrowAtThatPoint () {
		Host.Start("Stage01");
		Run("tap 360 160", "tap 360 160");
		var arrow = Assert.Single(All<ArrowSpin>());
		Assert.Equal("Arrow(Clone)", arrow.gameObject.name);
		// Both taps at (360,160) aim at grid point (1,2). Only one arrow fires, and it is launched
		// with an upward force of 600.
		Assert.Equal(600f, arrow.GetComponent<Rigidbody>().force.y);
		var aim = Find("Grid").GetComponent<ShootAtGrid>().newPosition;
		Assert.Equal(1f, aim.x, 0.05f);
		Assert.Equal(2f, aim.y, 0.05f);
		Run("wait 1", "touch 100 100");
		Assert.Equal(2, All<ArrowSpin>().Length);
		Assert.Equal(2, SpawnTargets.shots);
	}
	
	[Fact]
	public void Hits_ScoreTimesTheChain_AndKillsRaiseChainAndSpeed () {
		Host.Start("Stage01");
		var board = Spawn(0);
		Spawn(2);
		Spawn(3);
		Shoot("hit Bull");
		// The bull's eye gives 50 while the chain is still 1, and it kills nothing.
		Assert.Equal((50, 1, 0, 1), (SpawnTargets.score, SpawnTargets.chain, SpawnTargets.kills, SpawnTargets.bull));
		Assert.Contains("Bull's Eye!", Engine.labels);
		Shoot("hit Target");
		Assert.True(board == null);
		Shoot("hit Apple");
		Shoot("hit Balloon");
		Assert.Contains("Hit!", Engine.labels);
		// The three kills raise the chain from 1 to 4 and the speed to 1.6. The board is destroyed
		// by the first Target hit.
		Assert.Equal((140, 4, 3, 4), (SpawnTargets.score, SpawnTargets.hits, SpawnTargets.kills, SpawnTargets.chain));
		Assert.Equal(1.6f, SpawnTargets.gameSpeed, 0.001f);
	}
	
	[Fact]
	public void EachMiss_CostsOneLifeOnce_AndFoliageNone () {
		Host.Start("Stage01");
		Shoot("hit Foliage");
		Assert.Equal(3, SpawnTargets.lives);
		Shoot("hit Water");
		// A second contact from the same arrow costs no further life.
		Run("hit Water");
		Assert.Equal((2, 0), (SpawnTargets.lives, SpawnTargets.score));
		Shoot("hit DeleteAll");
		Assert.Equal(1, SpawnTargets.lives);
		Host.Start("Stage01");
		// Contact by a bump costs a life too, once per arrow, on foliage as well.
		Shoot("bump NoStick");
		Run("bump NoStick");
		Assert.Equal(2, SpawnTargets.lives);
		Shoot("bump Foliage");
		Assert.Equal(1, SpawnTargets.lives);
	}
	
	[Fact]
	public void HeartsEmptyAsLivesFall_AndAtZeroTheStatsAndOKShow () {
		Host.Start("Stage01");
		Spawn(1);
		Shoot("hit Target");
		Assert.Equal("hearts: full full full", Hearts());
		Shoot("hit Water");
		Assert.Equal("hearts: full full empty", Hearts());
		// A miss resets the chain to 1.
		Assert.Equal(1, SpawnTargets.chain);
		Shoot("hit Water");
		Shoot("hit Water");
		Assert.Equal("hearts: empty empty empty", Hearts());
		// Accuracy is hits over shots: 1 of 4 gives 25%.
		Assert.Equal(new[] { "SHOTS 4", "HITS 1", "ACCURACY 25%", "KILLS 1", "BULL'S-EYES 0", "SCORE 20" }, Engine.labels.Take(6));
		// After the game is over, a tap fires nothing.
		Run("wait 1", "tap 240 160");
		Assert.Equal(4, SpawnTargets.shots);
		Run("click OK", "wait 2.2");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
	
	[Fact]
	public void Targets_ComeFasterWithSpeed_MoveAndLeave_AndAKilledOneStops () {
		Host.Start("Stage01");
		Run("wait 4.5");
		var first = All<TargetMove>()[0].transform;
		Assert.Equal(2, All<TargetMove>().Length);
		Run("wait 4");
		Assert.True(first == null);
		Host.Start("Stage01");
		SpawnTargets.gameSpeed = 2f;
		Run("wait 4.5");
		// At speed 2, four targets arrive in the time that two arrive at speed 1.
		Assert.Equal(4, All<TargetMove>().Length);
		Host.Start("Stage01");
		var frog = Spawn(1).GetComponent<TargetMove>();
		Shoot("hit Target");
		var x = frog.transform.position.x;
		Assert.True(x > 0f);
		// A killed frog keeps a tenth of the patience it had left.
		Assert.InRange(frog.patience, 0.4f, 0.5f);
		Run("wait 0.3");
		Assert.Equal(x, frog.transform.position.x);
		Run("wait 0.3");
		Assert.True(frog == null);
	}
	
	[Fact]
	public void TheArrowSpins_AndItsShadowFollowsItToTheGround_OrGoesOnStage06WhenItSticks () {
		Host.Start("Stage01");
		Run("tap 240 160");
		var arrow = All<ArrowSpin>()[0].transform;
		var shadow = Find("Shadow(Clone)").transform;
		var yaw = arrow.eulerAngles.y;
		arrow.position = new Vector3(1f, 3f, 2f);
		Run("wait 0.1");
		Assert.NotEqual(yaw, arrow.eulerAngles.y);
		// The shadow sits at y 0.5, straight under the arrow's x and z.
		Assert.Equal((1f, 0.5f, 2f), (shadow.position.x, shadow.position.y, shadow.position.z));
		arrow.position = new Vector3(1f, 0f, 2f);
		Run("wait 0.1");
		Assert.True(shadow == null);
		foreach (var stage in new[] { 0, 5 }) {
			_PlayerStats.levelPlaying = stage;
			Host.Start("Stage0" + (stage + 1));
			Spawn(0);
			Shoot("hit Target");
			// Stage index 5 (Stage06) removes the shadow once the arrow sticks. Stage index 0
			// keeps it.
			Assert.Equal(stage != 5, Find("Shadow(Clone)") != null);
		}
	}
	
	[Fact]
	public void AmbientEffects_RunTheirCourse () {
		Host.Start("Stage01");
		Assert.False(Find("Grid").GetComponent<Renderer>().enabled);
		Find("Debris").transform.position = new Vector3(14.9f, 0f, 0f);
		Run("wait 0.1");
		// Debris is removed once its x passes 15.
		Assert.InRange(Find("Debris").transform.position.x, 14.92f, 15f);
		Run("wait 1");
		Assert.Null(Find("Debris"));
		Assert.True(Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x < 0f);
		var late = (GameObject)Object.Instantiate(Find("Leaf"));
		Run("wait 0.1");
		Assert.Equal(Vector3.zero, Find("Leaf").GetComponent<Rigidbody>().torque);
		// Only a leaf made after the scene starts gets torque.
		Assert.NotEqual(Vector3.zero, late.GetComponent<Rigidbody>().torque);
		Shoot("hit Water");
		var ripple = Find("Ripple(Clone)");
		Run("wait 0.5");
		// Half a second in, the ripple has grown to about 1.33 and faded to about 0.47 alpha. By
		// 1.1 seconds it is gone.
		Assert.Equal(1.33f, ripple.transform.localScale.x, 0.1f);
		Assert.Equal(0.47f, ripple.GetComponent<Renderer>().material.color.a, 0.05f);
		Run("wait 0.6");
		Assert.True(ripple == null);
		var arrows = All<ArrowSpin>().Length;
		Shoot("hit DeleteAll");
		// After a DeleteAll hit, the arrow count equals the count from before that shot.
		Assert.Equal(arrows, All<ArrowSpin>().Length);
	}
	
	[Fact]
	public void TheInterstitialIsShownOnceLoaded_AndTheScreensAreLogged () {
		var console = System.Console.Out;
		var output = new StringWriter();
		// Console output is captured and restored before the asserts, so a failing assert doesn't
		// leave it redirected.
		System.Console.SetOut(output);
		Host.Start();
		var banner = Find("Banner");
		// The copy made from this banner has version 3, so both unit ids 1 and 3 must appear.
		banner.GetComponent<Banner>().version = 3;
		Object.Instantiate(banner);
		Run("wait 0.1");
		Host.Start("Stage01");
		System.Console.SetOut(console);
		var lines = output.ToString().Split(System.Environment.NewLine);
		Assert.Equal(new[] { "Ad shown: YOUR_INTERSTITIAL_AD_UNIT_ID_1", "Ad shown: YOUR_INTERSTITIAL_AD_UNIT_ID_3" }, lines.Where(l => l.StartsWith("Ad shown")));
		Assert.Equal(2, lines.Where(l => l.StartsWith("Analytics screen: ")).Distinct().Count());
	}
	
	[Fact]
	public void LandscapeIsLocked_AndOneMenuMusicIsKeptUntilStageSelectFadesOut () {
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Start();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
		var music = MyUnitySingleton.Instance;
		Run("wait 2.1", "click Start", "wait 2.2");
		// The music object carries over into LevelSelect without a duplicate being made.
		Assert.Same(music, Assert.Single(All<MyUnitySingleton>()));
		Run("wait 2", "click Back", "wait 2.2");
		// Going back to Title destroys it and leaves a single new instance.
		Assert.True(music == null);
		Assert.Same(MyUnitySingleton.Instance, Assert.Single(All<MyUnitySingleton>()));
	}
}
