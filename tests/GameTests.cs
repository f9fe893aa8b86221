// The game's classes joined by the example's Host, as the program runs them. The engine stand-in
// keeps its state in statics, so the tests run one at a time, each from a clean state.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor resets the statics a test may
/// change; Host's Scene resets GameObject.all.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects Console output, including every Debug.Log line, such as "sound bt", the "video"
	/// lines and the banner messages.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.levelAsked = null;
		Advertisement.ready = false;
		System.Console.SetOut(log);
	}

	static void Video(ShowResult result)
	{
		Advertisement.ready = true;
		Advertisement.result = result;
	}

	static KeyCode[] none = new KeyCode[0];

	[Fact]
	public void StartTakesTheSavedCharacter()
	{
		PlayerPrefs.SetInt("indexnv", 2);
		PlayerControl p = Level(1);
		Assert.Same(p, PlayerControl.Instance);
		Assert.Equal(2, p._ani.GetFloat("indexnv"));
	}

	[Fact]
	public void InterstitialEventsReachTheHeroWithTheirPlacement()
	{
		PlayerControl p = Level(1);
		string error = null;
		p.interAdControl.AdError += (sender, args) => error = args.param;
		// The log lines show that the hero subscribed to these events and set itself as listener
		// while Level ran Begin.
		p.interAdControl.loadAndShowAds("game_over");
		Assert.Contains("HandleAdLoaded event received with param = game_over", log.ToString());
		Assert.Contains("HandleAdDismissed event received with param = game_over", log.ToString());
		// loadAndShowAds used up the placement in the stub client's loaded set, so this show calls
		// onError, and AdError passes on "game_over".
		p.interAdControl.showAds("game_over");
		Assert.Equal("game_over", error);
	}

	[Fact]
	public void ArrowsRunFaceAndStayNearTheCamera()
	{
		PlayerControl p = Level(1);
		// Frame moves bodies before Update, so this first frame sets velocity 5 without moving; x
		// stays 0.
		Frame(KeyCode.RightArrow);
		Assert.Equal((5f, 0f), (p._rig.velocity.x, p.transform.eulerAngles.y));
		// Ten frames at 0.5 each would reach x 5; the hero is expected to be held at 3.2.
		for (int i = 0; i < 10; i++)
			Frame();
		Assert.Equal(3.2f, p.transform.position.x);
		Frame(none, new[] { KeyCode.RightArrow });
		Assert.Equal((0f, "idle"), (p._rig.velocity.x, p._ani.state));
		Frame(KeyCode.LeftArrow);
		Assert.Equal((-5f, 180f), (p._rig.velocity.x, p.transform.eulerAngles.y));
	}

	[Fact]
	public void JumpsOnceUntilItLands()
	{
		PlayerControl p = Level(1);
		Frame(KeyCode.UpArrow);
		Assert.Equal((8f, "jump_up"), (p._rig.velocity.y, p._ani.state));
		// Zeroed so that a refused second jump shows as a y velocity of 0.
		p._rig.velocity = new Vector2(0, 0);
		Frame(KeyCode.UpArrow);
		Assert.Equal(0, p._rig.velocity.y);
		// A contact half a unit below the hero at x 0 counts as landing.
		Collide("OnCollisionEnter2D", "ground", 0, -0.5f);
		Assert.Equal("idle", p._ani.state);
		Frame(KeyCode.UpArrow);
		Assert.Equal(8, p._rig.velocity.y);
	}

	[Fact]
	public void AttackHitsEachEnemyOnTheSegmentOnly()
	{
		PlayerControl p = Level(1);
		EnemyControl[] hit = { GameObject.Find("enemy").GetComponent<EnemyControl>(), Enemy("second", 1.4f) };
		// Each spared enemy fails one condition: x 2.5 is beyond the reach, layer 0 is not 9, and
		// the third loses the enemy tag.
		EnemyControl[] spared = { Enemy("beyond", 2.5f), Enemy("other layer", 1, 0), Enemy("untagged", 1.2f) };
		spared[2].gameObject.tag = "Untagged";
		p.gameObject.SendMessage("CheckAttack", 5f);
		Assert.All(hit, e => Assert.Equal(15, e.hp));
		Assert.All(spared, e => Assert.Equal(20, e.hp));
	}

	[Fact]
	public void HitsTakeHeartsUntilDeath()
	{
		PlayerControl p = Level(1);
		// From 3 hp, hit(1) leaves 2 and hides the third heart; hit(2) reaches 0 and dies; a
		// further hit keeps hp at 0.
		p.hit(1);
		Assert.Equal(new[] { true, true, false }, p._hp.Select(h => h.activeSelf));
		Assert.Equal((2f, PlayerControl.PlayerState.hit, "hit"), (p.hp, p.playerState, p._ani.state));
		p.hit(2);
		Assert.Equal((PlayerControl.PlayerState.die, "die"), (p.playerState, p._ani.state));
		Assert.DoesNotContain(p._hp, h => h.activeSelf);
		p.hit(1);
		Assert.Equal(0, p.hp);
	}

	[Fact]
	public void FirstDeathOffersReviveThenGameOver()
	{
		PlayerControl p = Level(1);
		p.gameObject.SendMessage("gdie");
		Assert.Equal((true, false, 0f), (p.panelHs.activeSelf, p._gameOver.activeSelf, Time.timeScale));
		// Restored by hand so that the assert below shows the second gdie pausing on its own; that
		// second death opens game over and an interstitial.
		Time.timeScale = 1;
		p.gameObject.SendMessage("gdie");
		Assert.Equal((true, 0f), (p._gameOver.activeSelf, Time.timeScale));
		Assert.Contains("HandleAdLoaded event received with param = game_over", log.ToString());
	}

	[Fact]
	public void FinishedVideoRevivesAndClearsNearbyEnemies()
	{
		PlayerControl p = Level(1);
		EnemyControl near = GameObject.Find("enemy").GetComponent<EnemyControl>(), far = Enemy("far", 4);
		p.hit(3);
		p.gameObject.SendMessage("gdie");
		Video(ShowResult.Finished);
		p.hs();
		Assert.Equal((3f, 1f, false), (p.hp, Time.timeScale, p.panelHs.activeSelf));
		Assert.All(p._hp, h => Assert.True(h.activeSelf));
		// The enemy at x 1 loses 15 to the revive; the one at x 4 is out of reach.
		Assert.Equal((5f, 20f), (near.hp, far.hp));
	}

	[Fact]
	public void UnfinishedVideoChangesNothing()
	{
		PlayerControl p = Level(1);
		p.hit(3);
		p.gameObject.SendMessage("gdie");
		// Menu clears GameObject.all, but p and its panels stay reachable through fields, so hs
		// and CloseHs still act on them.
		nvControl[] nv = Menu();
		nv[1].ClickMe();
		// With ready true the video runs and is skipped; with false none runs; neither case
		// revives or unlocks.
		foreach (bool ready in new[] { true, false }) {
			Video(ShowResult.Skipped);
			Advertisement.ready = ready;
			p.hs();
			MenuControl.Instance.unlock();
			Assert.Equal((0f, true), (p.hp, p.panelHs.activeSelf));
			Assert.Equal((0, true, null), (PlayerPrefs.GetInt("unlock1"), nv[1].Showvideo.activeSelf, Application.levelAsked));
		}
		p.CloseHs();
		Assert.Equal((false, true), (p.panelHs.activeSelf, p._gameOver.activeSelf));
	}

	[Fact]
	public void EscapePausesThenLeavesForTheMenu()
	{
		PlayerControl p = Level(1);
		Frame(KeyCode.Escape);
		Assert.Equal((true, 0f, null), (p.PausePanel.activeSelf, Time.timeScale, Application.levelAsked));
		Frame(KeyCode.Escape);
		Assert.Equal(("menu", 1f), (Application.levelAsked, Time.timeScale));
	}

	[Theory]
	[InlineData("win")]
	[InlineData("gameover")]
	[InlineData("revive")]
	public void EscapeIsIgnoredWhileAnEndPanelShows(string panel)
	{
		PlayerControl p = Level(1);
		// Found through GameObject.all because Find skips inactive objects such as these panels.
		GameObject.all.First(g => g.name == panel).SetActive(true);
		Frame(KeyCode.Escape);
		Assert.Equal((false, 1f), (p.PausePanel.activeSelf, Time.timeScale));
	}

	[Fact]
	public void NextTriggerWins()
	{
		PlayerControl p = Level(1);
		p.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("ground").AddComponent<Collider2D>());
		Assert.False(p.win.activeSelf);
		p.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("next").GetComponent<Collider2D>());
		Assert.True(p.win.activeSelf);
	}

	[Fact]
	public void HomeAndReplayLoadTheirLevels()
	{
		PlayerControl p = Level(2);
		UIControl ui = GameObject.Find("ui").GetComponent<UIControl>();
		p.gameObject.SendMessage("gdie");
		ui.home();
		// gdie paused the game first, so the 1 shows home restoring timeScale; home also plays bt.
		Assert.Equal(("menu", 1f), (Application.levelAsked, Time.timeScale));
		Assert.Contains("sound bt", log.ToString());
		p.gameObject.SendMessage("gdie");
		ui.replay();
		// Application keeps levelAsked as a string, so index 2 is expected as "2".
		Assert.Equal(("2", 1f), (Application.levelAsked, Time.timeScale));
	}

	/// <summary>
	/// Below index 4 Next goes straight on without a video, and 8 goes back to the menu. From 4 on,
	/// a ready video plays on each Next until a finished one saves unlocklv plus the level; a
	/// skipped one saves nothing, but the level still changes.
	/// </summary>
	[Theory]
	[InlineData(8, true, ShowResult.Finished, "menu", 0, 0)]
	[InlineData(3, true, ShowResult.Finished, "4", 0, 0)]
	[InlineData(4, true, ShowResult.Skipped, "5", 0, 2)]
	[InlineData(5, false, ShowResult.Finished, "6", 0, 0)]
	[InlineData(6, true, ShowResult.Finished, "7", 1, 1)]
	public void NextOffersAVideoFromLevelFourOnUntilUnlocked(int level, bool ready, ShowResult result, string next, int unlocked, int videos)
	{
		Level(level);
		Video(result);
		Advertisement.ready = ready;
		UIControl ui = GameObject.Find("ui").GetComponent<UIControl>();
		ui.Next();
		ui.Next();
		Assert.Equal((next, unlocked), (Application.levelAsked, PlayerPrefs.GetInt("unlocklv" + level)));
		Assert.Equal(videos, log.ToString().Split('\n').Count(l => l.StartsWith("video")));
	}

	[Fact]
	public void MenuUnlocksACharacterWithAVideo()
	{
		nvControl[] nv = Menu();
		Assert.Equal("ninja.1", nv[1].spr.spriteName);
		nv[1].ClickMe();
		Assert.Equal((true, 1, null), (nv[1].Showvideo.activeSelf, PlayerPrefs.GetInt("indexnv"), Application.levelAsked));
		Video(ShowResult.Finished);
		MenuControl.Instance.unlock();
		Assert.Equal((1, "a"), (PlayerPrefs.GetInt("unlock1"), Application.levelAsked));
		// hideBanner runs after LoadLevel in the unlock callback, so its line comes last.
		Assert.EndsWith("banner hidden", log.ToString().Trim());
		nv = Menu();
		Application.levelAsked = null;
		Assert.Equal(new[] { "hero.1", "ninja" }, nv.Select(n => n.spr.spriteName));
		nv[1].ClickMe();
		Assert.Equal((false, "a"), (nv[1].Showvideo.activeSelf, Application.levelAsked));
	}

	[Fact]
	public void AnimationEventsOfEnemiesAndEffects()
	{
		Level(1);
		EnemyControl e = GameObject.Find("enemy").GetComponent<EnemyControl>();
		e.hit(5);
		Assert.Equal((15f, "hit"), (e.hp, e._ani.state));
		e.hit(15);
		Assert.Equal("die", e._ani.state);
		e.gameObject.SendMessage("Dis");
		Assert.Null(GameObject.Find("enemy"));
		// No clip is named none, so nothing is logged and dalua is the only line.
		AudioControl.Instance.OpenSound("none");
		GameObject.Find("effect").SendMessage("OpenSound");
		Assert.Equal("sound dalua", log.ToString().Trim());
	}

	[Fact]
	public void TwoContactsAreFloorOrWallAndAWallBlocksUntilLeftBehind()
	{
		PlayerControl p = Level(1);
		Frame(KeyCode.UpArrow);
		Collide("OnCollisionEnter2D", "ground", -0.5f, 1, 0.5f, 1);
		Assert.Equal("jump_up", p._ani.state);
		Collide("OnCollisionEnter2D", "ground", -0.5f, -0.5f, 0.5f, -0.5f);
		Assert.Equal("idle", p._ani.state);
		// Both contacts at x 0.5, on the right, form a wall: the right arrow is blocked, while
		// left still moves at -5.
		Collide("OnCollisionEnter2D", "ground", 0.5f, 0, 0.5f, 1);
		Frame(KeyCode.RightArrow);
		Assert.Equal(0, p._rig.velocity.x);
		Frame(none, new[] { KeyCode.RightArrow });
		Frame(KeyCode.LeftArrow);
		Assert.Equal(-5, p._rig.velocity.x);
	}

	[Fact]
	public void StayBlocksOnlyTheFacingSideUntilExit()
	{
		PlayerControl p = Level(1);
		Frame(KeyCode.RightArrow);
		Collide("OnCollisionStay2D", "ground", p.transform.position.x - 1, 0);
		// Velocity is zeroed so that the 5 after Frame shows Update setting it again from the held
		// right arrow.
		p._rig.velocity = new Vector2(0, 0);
		Frame();
		Assert.Equal(5, p._rig.velocity.x);
		// A contact on the facing side blocks movement until OnCollisionExit2D clears it.
		Collide("OnCollisionStay2D", "ground", p.transform.position.x + 1, 0);
		p._rig.velocity = new Vector2(0, 0);
		Frame();
		Assert.Equal(0, p._rig.velocity.x);
		Collide("OnCollisionExit2D", "ground");
		Frame();
		Assert.Equal(5, p._rig.velocity.x);
	}
}
