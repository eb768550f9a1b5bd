// Host program: does the engine's part for the game's scripts. It builds the three scenes in code,
// with blank placeholder sprites and clips, loads "meni" and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Reads one trimmed command per line until a command quits the game or the input ends.
	/// </summary>
	public static void Main () {
		StartAt("meni");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line.Trim());
		}
	}

	/// <summary>
	/// Registering the builders again only overwrites the same keys. Loading at once, rather than
	/// at the end of a frame, lets the first command find the scene's objects.
	/// </summary>
	public static void StartAt (string scene) {
		Engine.scenes["splashScreen"] = SplashScreen;
		Engine.scenes["meni"] = Meni;
		Engine.scenes["igra1"] = Igra1;
		Application.LoadLevel(scene);
		Engine.Load();
	}

	public static void Command (string line) {
		string[] w = line.Split(' ');
		// A line has an argument only when it has exactly two words, so "wait 2 3" is unknown.
		// TryParse gives false for a null argument, and the invariant culture reads "0.5" on any
		// machine. For example, "wait 2" runs 60 frames.
		string arg = w.Length == 2 ? w[1] : null;
		float f;
		bool number = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
		// Only a tilt outlasts its command, since the acceleration stays until another tilt. A
		// click on a name that no active object has falls through to the unknown message.
		if (w[0] == "wait" && number) Engine.Run(f);
		else if (w[0] == "tilt" && number) Input.acceleration = new Vector3(f, 0, 0);
		else if (w[0] == "click" && GameObject.Find(arg) != null) Click(GameObject.Find(arg));
		else if (line == "tap") Press();
		else if (line == "key escape") {
			// The flag lasts just for this frame, because Frame clears both press flags at its
			// end.
			Input.escape = true;
			Engine.Frame();
		}
		else if (line == "show") Show();
		else Console.WriteLine("unknown command: " + line);
	}

	/// <summary>
	/// A UI button runs its handler only while interactable. Any other object, such as a menu
	/// sprite button, gets OnMouseDown sent to its behaviours. Both run inside Press, so a click
	/// also counts as a mouse press in that frame's Update.
	/// </summary>
	static void Click (GameObject o) {
		Button b = o.GetComponent<Button>();
		Press(() => {
			if (b == null) o.SendMessage("OnMouseDown");
			else if (b.interactable) b.onClick();
		});
	}

	static void Press (Action click = null) {
		Input.mouseDown = true;
		Engine.Frame(click);
	}

	static void Show () {
		Console.WriteLine(Application.loadedLevelName);
		foreach (GameObject o in Engine.objects.Where(o => o.activeSelf)) {
			// Positions print with at most two decimals and no trailing zeros, so 1.5 prints as
			// 1.5 and 5 as 5. Each component then adds its own words, or nothing.
			string s = string.Format(CultureInfo.InvariantCulture, "  {0} {1:0.##} {2:0.##}", o.name, o.transform.position.x, o.transform.position.y);
			foreach (Component c in o.components) {
				s += c switch {
					TextMesh t => " text " + t.text,
					Text t => " text " + t.text,
					SpriteRenderer r => Part("sprite", r.sprite?.name) + (r.enabled ? "" : " off"),
					Image i => Part("sprite", i.sprite?.name) + string.Format(CultureInfo.InvariantCulture, " fill {0:0.##}", i.fillAmount),
					Animator a => Part("trigger", a.trigger),
					Button b => b.interactable ? "" : " disabled",
					AudioSource a => a.mute ? " muted" : "",
					_ => ""
				};
			}
			Console.WriteLine(s);
		}
	}

	static string Part (string label, string value) {
		return value == null ? "" : " " + label + " " + value;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so each object made here joins
	/// the scene being built.
	/// </summary>
	static GameObject Obj (string name, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static Sprite Spr (string name) { return new Sprite { name = name }; }
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	static void SplashScreen () {
		DontDestroyOnLoad loader = Obj("loader").AddComponent<DontDestroyOnLoad>();
		loader.loadingBar = Obj("loadingBar");
		loader.loadingBar.AddComponent<Image>().fillAmount = 0;
		loader.loadingPanel = Obj("loadingPanel");
	}

	static void Meni () {
		// The MainCamera tag lets Camera.main, which searches by tag, find this camera.
		GameObject cam = Obj("Main Camera", 0, 5, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<GlavniMeni>();
		AudioObj();
		Obj("MENI_stats").AddComponent<Animator>();
		foreach (string n in new[] { "txtPlayTime", "txtFruitsCollected", "txtGamesPlayed", "txtHS", "txtHSPlayTime", "txtHSDate" }) {
			Obj(n).AddComponent<TextMesh>();
		}
		foreach (string n in new[] { "imgSoundOn", "imgSoundOff", "imgFXOn", "imgFXOff" }) {
			Obj(n).AddComponent<SpriteRenderer>().sprite = Spr(n);
		}
		foreach (string n in new[] { "btnPlay", "btnSound", "btnFX", "btnStat", "btnStatClose" }) {
			Obj(n).AddComponent<BtnClick>();
		}
	}

	static void Igra1 () {
		GameObject cam = Obj("Main Camera", 0, 5, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 5;
		Igra igra = cam.AddComponent<Igra>();
		Interfejs intf = cam.AddComponent<Interfejs>();
		cam.AddComponent<CameraMovement>();
		Obj("pet", 0, 1, "Player").AddComponent<Pet>();
		Obj("TAP_TILT");
		for (int i = 0; i < 3; i++) {
			// Sorting orders are 0, 10 and 20.
			Obj("background" + i, 0, 5, "background").AddComponent<SpriteRenderer>().sortingOrder = i * 10;
		}
		foreach (string n in new[] { "txtScore", "txtEndScore", "txtHighScore", "txtPGameScore" }) {
			Obj(n).AddComponent<Text>();
		}
		// Each button calls an Interfejs method on the camera directly. The sound and FX buttons
		// also get an Image, whose sprite is switched between the four sprites set below.
		Btn("btnPause", intf.btnPauseClick);
		Btn("btnSound", intf.btnSoundClick).AddComponent<Image>();
		Btn("btnFX", intf.btnFXClick).AddComponent<Image>();
		Btn("btnRestart", intf.btnRestartClick);
		Btn("btnHome", intf.btnHomeClick);
		Btn("btnPlay", intf.btnPlayClick);
		Btn("btnHome2", intf.btnHome2Click);
		Panel("MeniEndScore").AddComponent<MeniEndScoreEvents>();
		Panel("MeniPauza").AddComponent<MeniPauzaEvents>();
		AudioObj();
		Obj("ADS").AddComponent<Ads>();
		igra.itemiSpr = new[] { Spr("jabuka"), Spr("kruska"), Spr("sljiva") };
		igra.prefItem = Prefab("prefItem", "Untagged");
		igra.prefBoca = Prefab("prefBoca", "boca");
		intf.imgSoundOn = Spr("imgSoundOn");
		intf.imgSoundOff = Spr("imgSoundOff");
		intf.imgFXOn = Spr("imgFXOn");
		intf.imgFXOff = Spr("imgFXOff");
	}

	static void AudioObj () {
		GameObject o = Obj("AUDIO");
		o.AddComponent<AudioSource>().clip = Clip("music");
		Audio a = o.AddComponent<Audio>();
		a.btnClick = Clip("btnClick");
		a.fruitDrop = new[] { Clip("fruitDrop") };
		a.showPopup = Clip("showPopup");
		a.hidePopup = Clip("hidePopup");
		a.gameOver = Clip("gameOver");
		a.newHighScore = Clip("newHighScore");
	}

	static GameObject Btn (string name, Action click) {
		GameObject o = Obj(name);
		o.AddComponent<Button>().onClick = click;
		return o;
	}

	// a menu whose Prikazi animation ends in DownAnimEnd and Sakrij in UpAnimEnd
	static GameObject Panel (string name) {
		GameObject o = Obj(name);
		Animator a = o.AddComponent<Animator>();
		// The Animator stub sends the named message half a second after the trigger is set.
		a.events["Prikazi"] = "DownAnimEnd";
		a.events["Sakrij"] = "UpAnimEnd";
		return o;
	}

	// a prefab is kept out of the scene
	static GameObject Prefab (string name, string tag) {
		GameObject o = Obj(name, 0, 0, tag);
		o.AddComponent<Item>();
		o.AddComponent<SpriteRenderer>();
		// Once off the list, the prefab is skipped by frames, Find and tag searches, and a scene
		// load does not destroy it. Its Instantiate copies do join the scene.
		Engine.objects.Remove(o);
		return o;
	}
}
