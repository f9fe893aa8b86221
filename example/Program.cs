// The program's start. It plays the engine's part for the game's scripts: builds the menu and a
// level in code as their scenes would, calls Awake/OnEnable/Start, runs frames with keys, fires the
// collisions, trigger and animation events, presses the buttons, and prints what each step did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Every helper works on the static state in UnityEngine, so each result depends on what earlier
/// calls left in PlayerPrefs, Time.timeScale and Application.levelAsked.
/// </summary>
public static class Host
{
	/// <summary>
	/// The constructor lists each object in GameObject.all; an inactive one stays listed, but Find,
	/// Begin and the Update step of Frame pass over it.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged", float x = 0, int layer = 0, bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = layer, activeSelf = active };
		go.transform.position = new Vector3(x, 0);
		return go;
	}

	/// <summary>
	/// With 20 hp a CheckAttack of 5 leaves 15; GameTests makes enemies that should be spared by
	/// changing the layer or the tag.
	/// </summary>
	public static EnemyControl Enemy(string name, float x, int layer = 9)
	{
		GameObject go = Make(name, "enemy", x, layer);
		go.AddComponent<Collider2D>();
		go.AddComponent<destroythis>();
		EnemyControl e = go.AddComponent<EnemyControl>();
		e.hp = 20;
		e._ani = go.AddComponent<Animator>();
		return e;
	}

	/// <summary>
	/// Only GameObject.all is reset; PlayerPrefs, timeScale and levelAsked carry into the next
	/// scene.
	/// </summary>
	static void Scene(int level)
	{
		GameObject.all.Clear();
		Application.loadedLevel = level;
		Make("Main Camera", "MainCamera").AddComponent<Camera>();
		GameObject audio = Make("audio");
		AudioControl a = audio.AddComponent<AudioControl>();
		a._audio = audio.AddComponent<AudioSource>();
		// OpenSound matches by clip name, so only these names make a sound.
		a.clips = new[] { "bt", "jump", "plattack1", "plhit1", "dalua" }.Select(n => new AudioClip { name = n }).ToArray();
	}

	/// <summary>
	/// Each message reaches every active object before the next one starts, so all Awake calls,
	/// which set the Instance fields, run before any Start.
	/// </summary>
	static void Begin()
	{
		foreach (string m in new[] { "Awake", "OnEnable", "Start" })
			foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy).ToArray())
				g.SendMessage(m);
	}

	/// <summary>
	/// Both characters share one Showvideo panel, so ShowMenu reads it through nv[0]; indexnv is 0
	/// for hero and 1 for ninja.
	/// </summary>
	public static nvControl[] Menu()
	{
		Scene(0);
		Make("menu").AddComponent<MenuControl>();
		GameObject showvideo = Make("Showvideo", active: false);
		nvControl[] characters = new[] { "hero", "ninja" }.Select((n, i) => {
			nvControl nv = Make(n).AddComponent<nvControl>();
			nv.indexnv = i;
			nv.namespr = n;
			nv.Showvideo = showvideo;
			nv.spr = nv.gameObject.AddComponent<UISprite>();
			return nv;
		}).ToArray();
		Begin();
		return characters;
	}

	public static PlayerControl Level(int level)
	{
		Scene(level);
		GameObject hero = Make("hero", "Player");
		PlayerControl p = hero.AddComponent<PlayerControl>();
		p._rig = hero.AddComponent<Rigidbody2D>();
		p._ani = hero.AddComponent<Animator>();
		p.hp = 3;
		p.speedMove = 5;
		p.speedJump = 8;
		p._hp = new[] { Make("heart1"), Make("heart2"), Make("heart3") };
		// With these points GameTests expects an attack to hit enemies at x 1 and 1.4 and miss one
		// at 2.5.
		p.PosOrigin = Make("PosOrigin", x: 0.3f).transform;
		p.PosTarget = Make("PosTarget", x: 1.5f).transform;
		p.win = Make("win", active: false);
		p._gameOver = Make("gameover", active: false);
		p.PausePanel = Make("pause", active: false);
		p.panelHs = Make("revive", active: false);
		Make("ui").AddComponent<UIControl>();
		Make("effect").AddComponent<opensounddalua>();
		Enemy("enemy", 1);
		Make("ground", "ground");
		Make("next", "next", 10).AddComponent<Collider2D>();
		Begin();
		return p;
	}

	// One frame: physics moves each body by its velocity, then each active object's Update runs.
	public static void Frame(params KeyCode[] down) => Frame(down, new KeyCode[0]);

	/// <summary>
	/// Each call replaces both key lists, so a key counts as pressed or released for this frame
	/// only.
	/// </summary>
	public static void Frame(KeyCode[] down, KeyCode[] up)
	{
		Input.down = down.ToList();
		Input.up = up.ToList();
		foreach (GameObject g in GameObject.all.ToArray()) {
			Rigidbody2D body = g.GetComponent<Rigidbody2D>();
			if (body != null)
				g.transform.position = (Vector2)g.transform.position + body.velocity * (0.1f * Time.timeScale);
			if (g.activeInHierarchy)
				g.SendMessage("Update");
		}
	}

	// Sends the hero a collision message with the named object, contacts given as x, y pairs.
	public static void Collide(string message, string other, params float[] xy)
	{
		// An odd last value is dropped; with no values the array is empty, as sent for
		// OnCollisionExit2D.
		ContactPoint2D[] contacts = Enumerable.Range(0, xy.Length / 2).Select(i => new ContactPoint2D { point = new Vector2(xy[2 * i], xy[2 * i + 1]) }).ToArray();
		// An inactive or missing other reaches the handler as a null gameObject.
		GameObject.Find("hero").SendMessage(message, new Collision2D { gameObject = GameObject.Find(other), contacts = contacts });
	}

	static void Show(string step)
	{
		// GameTests expects PlayerControl.Instance to be the hero of the latest Level.
		PlayerControl p = PlayerControl.Instance;
		Vector3 pos = p.transform.position;
		Vector2 v = p._rig.velocity;
		string panels = string.Join(" ", new[] { p.win, p._gameOver, p.PausePanel, p.panelHs }.Where(g => g.activeSelf).Select(g => g.name));
		Console.WriteLine($"{step}: pos ({pos.x:0.##}, {pos.y:0.##}) velocity ({v.x:0.##}, {v.y:0.##}) facing {p.transform.eulerAngles.y} {p.playerState}/{p._ani.state} hp {p.hp} hearts {p._hp.Count(h => h.activeSelf)} panels [{panels}] time {Time.timeScale} level {Application.levelAsked}");
	}

	static void ShowMenu(string step, nvControl[] nv)
	{
		Console.WriteLine($"{step}: sprites {string.Join(", ", nv.Select(n => n.spr.spriteName))}, Showvideo {(nv[0].Showvideo.activeSelf ? "open" : "closed")}, indexnv {PlayerPrefs.GetInt("indexnv")}, level {Application.levelAsked}");
	}

	static void Main()
	{
		nvControl[] nv = Menu();
		ShowMenu("menu", nv);
		nv[1].ClickMe();
		ShowMenu("ClickMe on the locked ninja", nv);
		// No video is ready until set here; a skipped one saves nothing, since MenuControl.unlock
		// acts only on Finished.
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Skipped;
		MenuControl.Instance.unlock();
		ShowMenu("unlock, video skipped", nv);
		Advertisement.result = ShowResult.Finished;
		MenuControl.Instance.unlock();
		ShowMenu("unlock, video finished", nv);
		nv = Menu();
		nv[1].ClickMe();
		ShowMenu("menu again, ClickMe on the ninja", nv);

		PlayerControl p = Level(4);
		EnemyControl enemy = GameObject.Find("enemy").GetComponent<EnemyControl>();
		Show($"level a (build index 4), animator indexnv {p._ani.GetFloat("indexnv")}");
		p.gameObject.SendMessage("CheckAttack", 5f);
		Console.WriteLine($"CheckAttack(5): enemy hp {enemy.hp} {enemy._ani.state}");
		// Hits of 1 take hp from 3 to 0; OutHit follows only the first two, so the hero stays
		// down.
		for (int i = 0; i < 3; i++) {
			p.hit(1);
			Show("hit(1)");
			if (p.hp > 0)
				p.gameObject.SendMessage("OutHit");
		}
		p.gameObject.SendMessage("gdie");
		Show("gdie");
		// The ready, finished video set for the menu still holds, so this revives the hero and, by
		// the numbers in GameTests, takes the enemy from 15 to 0.
		p.hs();
		Show("hs, video finished");
		Console.WriteLine($"revive hit the enemy: hp {enemy.hp} {enemy._ani.state}");
		enemy.gameObject.SendMessage("Dis");
		Console.WriteLine($"Dis: enemy in the scene {GameObject.Find("enemy") != null}");
		GameObject.Find("effect").SendMessage("OpenSound");
		Frame(KeyCode.RightArrow);
		Show("right arrow");
		for (int i = 0; i < 8; i++)
			Frame();
		Show("8 frames later, held to the camera");
		Frame(new KeyCode[0], new[] { KeyCode.RightArrow });
		Show("right released");
		Frame(KeyCode.LeftArrow);
		Show("left arrow");
		Frame(KeyCode.UpArrow);
		Show("up arrow");
		Frame();
		// The fall ends on the ground.
		p.transform.position = new Vector3(p.transform.position.x, 0);
		p._rig.velocity = new Vector2(p._rig.velocity.x, 0);
		Collide("OnCollisionEnter2D", "ground", 2.2f, -0.5f);
		Show("lands on the ground");
		Frame(new KeyCode[0], new[] { KeyCode.LeftArrow });
		Show("left released");
		// With the win panel open, the Escape below is ignored.
		p.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("next").GetComponent<Collider2D>());
		Show("reaches next");
		Frame(KeyCode.Escape);
		Show("Escape with the win panel open");
		UIControl ui = GameObject.Find("ui").GetComponent<UIControl>();
		// From index 4 the first Next plays the finished video and saves unlocklv4, so the second
		// Next plays none.
		ui.Next();
		Show("Next, video finished");
		ui.Next();
		Show("Next again, level 4 unlocked");
		ui.home();
		Show("home");
		// A second gdie opens game over, not the revive panel.
		p.hit(3);
		p.gameObject.SendMessage("gdie");
		Show("hit(3), second gdie");

		p = Level(4);
		p.hit(3);
		p.gameObject.SendMessage("gdie");
		p.CloseHs();
		Show("hit(3), gdie, CloseHs");
		ui = GameObject.Find("ui").GetComponent<UIControl>();
		ui.replay();
		Show("replay");

		p = Level(4);
		// The first Escape pauses at timeScale 0; the second asks for menu and sets timeScale back
		// to 1.
		Frame(KeyCode.Escape);
		Show("Escape");
		Frame(KeyCode.Escape);
		Show("Escape again");
	}
}
