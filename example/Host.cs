// Example host: does the engine's part for the game's scripts and no more. It builds level 0 (title) and
// level 1 (game) in code as the missing scenes would (no scene files, no art: sprite names only), reads one
// command a line from standard input (tap N, wait SECONDS, key Escape|Menu), runs frames, and after each
// command prints the visible objects: number, name, position, scale, sprite name and colour, or text.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host {
	public const float FrameTime = 0.02f;
	static List<GameObject> shown = new List<GameObject>();

	public static void Main() {
		Start(0);
		Print();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ');
			string arg = words.Length > 1 ? words[1] : string.Empty;
			int n;
			float seconds;
			KeyCode key;
			if (words[0] == "tap" && int.TryParse(arg, out n) && n > 0 && n <= shown.Count) {
				Tap(shown[n - 1]);
			} else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Run(seconds);
			} else if (words[0] == "key" && Enum.TryParse(arg, out key)) {
				Press(key);
			} else {
				Console.WriteLine("commands: tap N | wait SECONDS | key Escape | key Menu");
				continue;
			}
			Print();
		}
		Console.WriteLine(Engine.quit ? "quit" : "end of input");
	}

	public static void Start(int level) {
		Engine.buildLevel = Build;
		Engine.quit = false;
		Engine.Load(level);
	}

	/// <summary>
	/// A tap raises a UI button's click, else sends OnMouseDown to the object; then 0.2 s of frames.
	/// </summary>
	public static void Tap(GameObject target) {
		tk2dUIItem item = target.GetComponent<tk2dUIItem>();
		if (item != null) {
			item.Click();
		} else {
			target.SendMessage("OnMouseDown");
		}
		Run(0.2f);
	}

	/// <summary>
	/// The key is down in the first of 0.2 s of frames.
	/// </summary>
	public static void Press(KeyCode key) {
		Engine.keys.Add(key);
		Run(0.2f);
	}

	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) {
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// The active object of that name, or null.
	/// </summary>
	public static GameObject Find(string name) {
		return Engine.objects.Find(g => g.activeSelf && g.name == name);
	}

	static string F(float value) {
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Visible: active, a sprite or text, not scaled to nothing, and on the 800 x 1400 screen.
	/// </summary>
	static void Print() {
		shown.Clear();
		Console.WriteLine("-- level " + Engine.level);
		foreach (GameObject g in Engine.objects) {
			tk2dSprite sprite = g.GetComponent<tk2dSprite>();
			tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
			Vector3 p = g.transform.position;
			Vector3 scale = g.transform.localScale;
			if (!g.activeSelf || (sprite == null && text == null) || scale.x == 0 || Math.Abs(p.x) > 400 || Math.Abs(p.y) > 700) {
				continue;
			}
			shown.Add(g);
			string s = shown.Count + " " + g.name + " (" + Math.Round(p.x) + "," + Math.Round(p.y) + ")";
			if (scale.x != 1) {
				s += " scale " + F(scale.x);
			}
			if (sprite != null) {
				Color c = sprite.color;
				s += " sprite " + sprite.spriteName + (c.r + c.g + c.b + c.a == 4 ? string.Empty : " colour " + F(c.r) + "," + F(c.g) + "," + F(c.b) + "," + F(c.a));
			}
			if (text != null) {
				s += " text " + text.text;
			}
			Console.WriteLine(s);
		}
	}

	static void Build(int level) {
		if (level == 0) {
			Title();
		} else {
			Game();
		}
	}

	static GameObject Make(string name, float x, float y, string sprite = null, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		if (sprite != null) {
			g.AddComponent<tk2dSprite>().SetSprite(sprite);
		}
		return g;
	}

	/// <summary>
	/// A button with a sprite; a tap on it sends method to target where one is given.
	/// </summary>
	static tk2dUIItem Button(string name, float x, float y, GameObject target = null, string method = null, Transform parent = null) {
		tk2dUIItem item = Make(name, x, y, name, parent).AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	static tk2dTextMesh Text(string name, float x, float y, Transform parent = null) {
		return Make(name, x, y, null, parent).AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// A black overlay, clear until a fade.
	/// </summary>
	static tk2dSprite Fade() {
		tk2dSprite view = Make("View", 0, 0, "black").GetComponent<tk2dSprite>();
		view.color = new Color(0, 0, 0, 0);
		return view;
	}

	static void Title() {
		StartButton start = new GameObject("StartButton").AddComponent<StartButton>();
		Make("Background", 0, 0, "title");
		start.Bt_start = Button("Bt_start", 0, 0);
		start.Bt_type1 = Button("Bt_type1", 0, 150);
		start.Bt_type2 = Button("Bt_type2", 0, -150);
		Button("Feedback", 250, -550, start.gameObject, "FeedBack");
		start.button1 = Make("button1", 0, 0, "button1").GetComponent<tk2dSprite>();
		start.View = Fade();
	}

	static void Game() {
		new GameObject("GameControl").AddComponent<GameControl>();
		GameObject music = new GameObject("EffectMusicController");
		music.AddComponent<AudioSource>();
		music.AddComponent<EffectMusicController>();
		Make("LowerCenter", 0, -400).tag = "LowerCenter";
		tk2dSprite background = Make("BG", 0, 0, "bg").GetComponent<tk2dSprite>();

		// Four columns; the spawn points stand above row 5 (y 600), off the screen.
		Transform[] points = new Transform[4];
		for (int i = 0; i < 4; i++) {
			points[i] = Make("Spawn" + i, -270 + 180 * i, 800).transform;
		}
		GameObject prefab = Make("Lovers", 0, 800, "lovers_0");
		prefab.tag = "Enemy";
		prefab.SetActive(false);
		Lovers lovers = prefab.AddComponent<Lovers>();
		lovers.hit = new AudioClip { name = "hit" };
		EnemyFactory factory = new GameObject("EnemyFactory").AddComponent<EnemyFactory>();
		factory.CreatEnemtPosition = points;
		factory.lEnemy = lovers;

		// The ending and rank title views wait off the screen until game over moves them to x 0.
		Player player = new GameObject("Player").AddComponent<Player>();
		player.BG = background;
		player.nowscore = Text("Score", -250, 600);
		player.gameTime = Text("Time", 250, 600);
		player.TimeOver = Make("TimeOver", 0, 200, "timeover").transform;
		player.Ending_View = Make("Ending_View", 2000, 0).transform;
		player.Title_View = Make("Title_View", 2000, 300).transform;
		player.Title_sprite = Make("Title", 2000, 300, "title_0", player.Title_View).GetComponent<tk2dSprite>();
		player.Ending_score = Text("Ending_score", 2000, 100, player.Ending_View);
		player.Laugh = new AudioClip { name = "laugh" };

		Ending_Button ending = new GameObject("Ending_Button").AddComponent<Ending_Button>();
		ending.tryagain = Button("Back", 1850, -200, ending.gameObject, "BackToTitle", player.Ending_View).transform;
		Button("Share", 2000, -200, ending.gameObject, "ShareButton", player.Ending_View);
		Button("Rank", 2150, -200, ending.gameObject, "RankButton", player.Ending_View);
		ending.button = Make("button", 0, 0, "button").GetComponent<tk2dSprite>();
		ending.button.gameObject.SetActive(false);
		ending.View = Fade();
	}
}
