// The start. It does the engine's part, as the scenes would in Unity: lays out the splash (0), menu
// (1) and game (2) scenes in code for the engine stand-in, loads the splash and plays commands,
// one a line on standard input. Art is blank placeholders.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Main feeds standard input to Command one line at a time and stops at end of input, on a quit
/// command, or once a script has called Application.Quit, which sets Engine.quit. Start registers
/// the three builders by build index and builds the splash at once; every later scene is built by
/// Engine at the end of the frame in which a script asks SceneManager for it. Builders only create
/// objects, set their active flags and fill the public fields of the game's scripts; Awake and
/// Start are first called on the next frame. The game builder puts waypoints, cars, triggers, coins
/// and gifts on two concentric rings through Place, so every position there follows from a radius
/// and one of 16 steps.
/// </summary>
public static class Program {
	public static void Main() {
		Start();
		string line;
		// ReadLine comes first in the condition, so Command never sees null, and a false from
		// Command ends the loop with no further read.
		while ((line = Console.ReadLine()) != null && Command(line)) {
		}
	}

	public static void Start() {
		// The array index is the build index that SceneManager.LoadScene and GetActiveScene use,
		// so the order must stay splash, menu, game.
		Engine.scenes = new Action[] { Splash, Menu, Game };
		Engine.Load(0);
	}

	/// <summary>Runs one command; false once the game is to stop.</summary>
	public static bool Command(string line) {
		// A count of 2 keeps everything after the first space together: "call restart" gives call
		// and restart, a bare "tap" gives one word and an empty rest; an empty or unknown first
		// word matches no case and only reports Engine.quit.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "wait":
			// Run plays Math.Round(seconds * 30) frames, so "wait 0.5" is 15 frames and "wait 0"
			// none; the invariant culture reads the decimal point as a dot on every machine, and
			// text that is not a number throws.
			Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "tap":
			// Frame clears tap and key at its end, so Input sees the press in exactly this one
			// frame.
			Engine.tap = true;
			Engine.Frame();
			break;
		case "key":
			// The rest must be a KeyCode name (A, Z or Escape); any other text throws.
			Engine.key = Enum.Parse<KeyCode>(rest);
			Engine.Frame();
			break;
		case "call":
			// As a button's On Click or a scene's message: every active script that declares it.
			string[] call = rest.Split(' ');
			// Each word after the method name must be an integer and becomes one argument: "call f
			// 3 4" calls f(3, 4); with no words the array is empty and the method is called with
			// no arguments.
			object[] values = call.Skip(1).Select(value => (object)int.Parse(value)).ToArray();
			// One transform per active object, so each active object's scripts get the message
			// once; objects inactive in the hierarchy, such as a hidden panel, are not reached.
			foreach (Transform shown in Object.FindObjectsOfType<Transform>()) {
				shown.SendMessage(call[0], values);
			}
			break;
		case "type":
			// Needs an active MainMenu, so this only does anything in the menu scene; elsewhere
			// the lookup gives null.
			Object.FindObjectOfType<MainMenu>().player_text.text = rest;
			break;
		case "screen":
			foreach (Transform shown in Object.FindObjectsOfType<Transform>()) {
				Text text = shown.GetComponent<Text>();
				AudioSource audio = shown.GetComponent<AudioSource>();
				// For example "menu music (audio at volume 1, playing)"; an object with neither a
				// Text nor an AudioSource prints only its name.
				Console.WriteLine(shown.name + (text == null ? "" : ": " + text.text) + (audio == null ? "" : " (audio at volume " + audio.volume + (audio.isPlaying ? ", playing)" : ")")));
			}
			// Frame clears GUI.drawn just before the OnGUI calls, so this lists what the last
			// frame drew.
			foreach (Texture texture in GUI.drawn) {
				Console.WriteLine("drawn: " + texture);
			}
			break;
		case "quit":
			return false;
		}
		// A script may have called Application.Quit during this command's frames, which ends the
		// loop as quit does.
		return !Engine.quit;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject(name);
		// A child's position follows its parent's, and an inactive parent hides every child from
		// FindObjectsOfType even when the child itself is active.
		made.transform.parent = parent == null ? null : parent.transform;
		made.SetActive(active);
		return made;
	}

	static Text Label(string name, GameObject parent, bool active = true) {
		return Make(name, parent, active).AddComponent<Text>();
	}

	/// <summary>An object with a collider, on the ring at the radius and one of its 16 steps.</summary>
	static GameObject Place(string name, string tag, float radius, int step, float size, bool active = true) {
		GameObject placed = Make(name, null, active);
		placed.tag = tag;
		// Step k is at angle k·π/8 on the x–z plane at height 0, so 16 steps make a full turn:
		// radius 20 and step 0 give (20, 0, 0), step 4 gives about (0, 0, 20).
		placed.transform.position = new Vector3((float)(radius * Math.Cos(step * Math.PI / 8)), 0, (float)(radius * Math.Sin(step * Math.PI / 8)));
		// Size 0, as for the waypoints, leaves the object without a collider, so it takes part in
		// no trigger or raycast.
		if (size > 0) {
			placed.AddComponent<Collider>().radius = size;
		}
		return placed;
	}

	static void Splash() {
		Make("gamecenter").AddComponent<Gamecenter>().splash = new Texture2D { name = "splash" };
	}

	static void Menu() {
		MoodyGoogleAdmobScript ads = Make("ads").AddComponent<MoodyGoogleAdmobScript>();
		ads.Banner_Id = "menu-banner";
		ads.Interstitial1_Id = "menu-interstitial";
		ads.Interstitial2_Id = "game-over-interstitial";
		GameObject music = Make("menu music");
		music.AddComponent<AudioSource>().Play();
		MainMenu menu = music.AddComponent<MainMenu>();
		menu.logo = Make("logo");
		menu.menu = Make("menu");
		// Setting, car selection, exit and help start hidden; the children made under them stay
		// unreachable until a script activates the parent.
		menu.setting = Make("setting", null, false);
		menu.carselection = Make("car selection", null, false);
		menu.exit = Make("exit prompt", null, false);
		menu.help = Make("help", null, false);
		menu.selected = new GameObject[3];
		menu.unselected = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			menu.selected[i] = Make("car " + i + " selected", menu.carselection, false);
			menu.unselected[i] = Make("car " + i + " unselected", menu.carselection);
		}
		menu.sound_on = Make("sound on", menu.setting);
		menu.sound_off = Make("sound off", menu.setting);
		menu.music_on = Make("music on", menu.setting);
		menu.music_off = Make("music off", menu.setting);
		menu.player_text = Label("name field", menu.setting);
		menu.player_name = Label("player name", menu.setting);
	}

	/// <summary>Two lanes, rings of radius 20 and 24 with 16 waypoints each; the player drives them
	/// counterclockwise from step 0, the enemies clockwise.</summary>
	static void Game() {
		// The handler sits between the lanes at radius 22, step 6 (135°, about (-15.6, 0, 15.6)),
		// with radius 2.5: a car on either lane is 2 away and, with its own radius 1, overlaps it.
		GameObject handel = Place("handler", "Untagged", 22, 6, 2.5f);
		handel.AddComponent<AudioSource>();
		Handler handler = handel.AddComponent<Handler>();
		GameObject score = Make("score panel");
		handler.score_panel = score;
		handler.score_text = Label("score", score);
		handler.coins_text = Label("coins", score);
		handler.best_score = Label("best", score);
		handler.total_coins = Label("total coins", score);
		GameObject over = Make("game over panel", null, false);
		handler.gameover_panel = over;
		handler.over_score = Label("over score", over);
		handler.over_best = Label("over best", over);
		handler.over_coins = Label("over coins", over);
		handler.buttons = Make("buttons", over, false);
		handler.warning = Make("warning", over, false);
		handler.pause_panel = Make("pause panel", null, false);
		handler.score_double = Make("double score", score, false);
		handler.coin_double = Make("double coins", score, false);
		handler.bestscore = Make("best animation");
		handler.bestscore.AddComponent<Animator>();
		handler.uistart = new[] { "3", "2", "1", "go" }.Select(name => Make("start " + name, null, false)).ToArray();
		handler.player_name = Label("player name", Make("name panel", null, false));
		handler.entrance = new AudioClip { name = "entrance" };
		handler.best = new AudioClip { name = "best" };

		// Waypoints have no collider; lane 1 is the inner ring of radius 20, lane 2 the outer ring
		// of radius 24.
		GameObject[] lane1 = Enumerable.Range(0, 16).Select(step => Place("lane 1 waypoint " + step, "Untagged", 20, step, 0)).ToArray();
		GameObject[] lane2 = Enumerable.Range(0, 16).Select(step => Place("lane 2 waypoint " + step, "Untagged", 24, step, 0)).ToArray();
		Car[] cars = new Car[5];
		for (int i = 0; i < 5; i++) {
			// The player first, then two enemies from the start and two more for Handler.cars.
			int start = new[] { 0, 10, 11, 7, 15 }[i], way = i == 0 ? 1 : -1;
			// Inner lane for the player and enemies 1 and 3, outer for enemies 2 and 4; the last
			// argument of Place leaves enemies 3 and 4 inactive.
			bool inner = i == 0 || i % 2 == 1;
			GameObject body = Place(i == 0 ? "player car" : "enemy car " + i, i == 0 ? "Player" : "car1", inner ? 20 : 24, start, 1, i < 3);
			body.AddComponent<NavMeshAgent>();
			cars[i] = body.AddComponent<Car>();
			cars[i].is_track1 = inner;
			// The tracks list the waypoints from the start step in the car's direction; +16 keeps
			// the index non-negative, since C# % keeps the sign: enemy 1 (start 10, way -1) gets
			// 10, 9, …, 0, then (10 - 11 + 16) % 16 = 15 down to 11.
			cars[i].track1 = Enumerable.Range(0, 16).Select(k => lane1[(start + way * k + 16) % 16]).ToArray();
			cars[i].track2 = Enumerable.Range(0, 16).Select(k => lane2[(start + way * k + 16) % 16]).ToArray();
			cars[i].handel = handel;
		}
		Car player = cars[0];
		// On layer 8, Physics.Raycast meets the player's collider only when bit 1 << 8 (256) is
		// set in its mask.
		player.gameObject.layer = 8;
		player.gameObject.AddComponent<AudioSource>();
		player.gameObject.AddComponent<Renderer>();
		player.gameObject.AddComponent<Carselection>().car_color = new Texture[] { new Texture2D { name = "red car" }, new Texture2D { name = "blue car" }, new Texture2D { name = "green car" } };
		player.sheild = Make("shield", player.gameObject, false);
		player.timer_obj = Make("shield timer", null, false);
		player.timer_text = Label("shield seconds", player.timer_obj);
		player.blast = new AudioClip { name = "blast" };
		player.collect = new AudioClip { name = "collect" };
		player.score_sound = new AudioClip { name = "score" };
		for (int i = 1; i < 5; i++) {
			cars[i].is_enemy = true;
			// Enemies are paired, 1 with 2 and 3 with 4, each holding the other's object.
			cars[i].othercar = cars[i % 2 == 1 ? i + 1 : i - 1].gameObject;
			cars[i].play_car = player.transform;
			cars[i].points = new Transform[2];
			for (int side = 0; side < 2; side++) {
				// Probes look sideways, one each way.
				cars[i].points[side] = Make("probe", cars[i].gameObject).transform;
				// Side 0 looks along world +x and side 1 along -x; Transform here has no rotation
				// and the probes have no offset from their car.
				cars[i].points[side].forward = new Vector3(1 - 2 * side, 0, 0);
			}
		}
		// Only the two inactive enemies, 3 and 4, go to the handler as cars to bring in.
		handler.cars = new[] { cars[3].gameObject, cars[4].gameObject };
		// The player stays at index 0 and enemy i at index i, which is how the tests index it.
		handler.total_cars = cars.Select(car => car.gameObject).ToArray();

		// Score triggers sit between the lanes at radius 22 on steps 1, 5, 9 and 13 (22.5°,
		// 112.5°, 202.5°, 292.5°), their radius 2.5 reaching both lanes.
		foreach (int step in new[] { 1, 5, 9, 13 }) {
			Place("score trigger " + step, "score", 22, step, 2.5f);
		}
		Coins coins = Make("coins").AddComponent<Coins>();
		// Index i gives radius 20, 24, 20, 24 and step 2 + i / 2 in integer division: coins 0 and
		// 1 at step 2 on the inner and outer lane, coins 2 and 3 at step 3, all hidden.
		coins.coin_objects = new[] { 20, 24, 20, 24 }.Select((radius, i) => Place("coin " + i, "coin", radius, 2 + i / 2, 1, false)).ToArray();
		// Gifts sit on the inner lane at steps 4, 8 and 12, tagged sheild, doubles and doublec in
		// that order, all hidden.
		coins.gifts = new[] { "sheild", "doubles", "doublec" }.Select((tag, i) => Place("gift " + tag, tag, 20, 4 + i * 4, 1, false)).ToArray();
		Make("environments").AddComponent<Environments>().mahol = new[] { 1, 2, 3 }.Select(i => Make("environment " + i, null, false)).ToArray();
		Make("test").AddComponent<Test>().play_car = player.transform;
	}
}
