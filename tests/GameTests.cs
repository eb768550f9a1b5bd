/*
 * Drives the game through Program's scene builders and console commands on the stub engine, then
 * checks printed lines, component fields and PlayerPrefs. Game time moves only through frames:
 * "wait N" is N × 30 frames, and Until allows up to sixty seconds of them. PlayRound plays one
 * round from the first tap to the bottle. The constructor resets state first, because the engine
 * and the game keep theirs in static fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game driven through the host program's scenes and commands, as the console drives it.
public class GameTests {
	StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. It deletes
	/// the saved prefs and clears the statics that would otherwise carry over.
	/// </summary>
	public GameTests () {
		File.Delete("PlayerPrefs.txt");
		GlavniMeni.bSplash = true;
		BtnClick.bMeni = false;
		Engine.quit = false;
		Input.acceleration = new Vector3();
		// Every line printed by the stubs and the host is captured here for Count and the scene
		// checks.
		Console.SetOut(output);
	}

	static void Do (params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	static void Until (Func<bool> done) {
		// The loop runs at most 1800 frames. The assertion after it fails the test when the
		// condition never came true.
		for (int i = 0; i < 60 * 30 && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	int Count (string line) { return output.ToString().Split('\n').Count(l => l.Trim() == line); }

	// a tap starts the round; the pet is tilted under the first item, catches it and waits for the bottle
	static Igra PlayRound () {
		Igra igra = Camera.main.GetComponent<Igra>();
		Do("tap");
		Transform pet = GameObject.Find("pet").transform, item = GameObject.Find("IT_0").transform;
		// The tilt is 1 or -1 toward the item and is held until the pet is within half a unit. It
		// is then set to 0, so the pet waits under the falling item.
		Do("tilt " + Math.Sign(item.position.x - pet.position.x));
		Until(() => Math.Abs(item.position.x - pet.position.x) < 0.5f);
		Do("tilt 0");
		Until(() => igra.poeni > 0);
		Until(() => igra.bKraj);
		return igra;
	}

	[Fact]
	public void FirstLaunchGoesThroughTheSplashBackToTheMenu () {
		GlavniMeni.bSplash = false;
		Program.StartAt("meni");
		Do("wait 3.5");
		float fill = Get<Image>("loadingBar").fillAmount;
		Assert.True(fill > 0);
		Do("wait 1");
		Assert.True(Get<Image>("loadingBar").fillAmount > fill);
		Do("wait 2.5");
		Assert.Equal(new[] { "scene meni", "scene splashScreen", "scene meni" }, output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("scene")));
		Assert.Equal("0", Get<TextMesh>("txtGamesPlayed").text);
		Assert.Equal("0:00:00", Get<TextMesh>("txtPlayTime").text);
		Assert.Equal("-", Get<TextMesh>("txtHSDate").text);
		// the menu left for the splash no longer answers the buttons' event
		Assert.Single(((Delegate)typeof(BtnClick).GetField("OnBtnClick", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).GetInvocationList());
	}

	[Fact]
	public void LowerScoreOrShorterGameLeavesTheRecordsAlone () {
		Statistics.SetHighScore(10, 100);
		PlayerPrefs.SetString("HighScoreDate", "1.1.2020");
		// A score of 5 is not above 10, so the score and its date stay. But 200 s beats 100 s, so
		// the longest game becomes 0:03:20.
		Statistics.SetHighScore(5, 200);
		Assert.Equal(10, Statistics.GetHighScore());
		Assert.Equal("1.1.2020", Statistics.GetFormatedHighScoreDate());
		Assert.Equal("0:03:20", Statistics.GetFormatedLongestTimePlayed());
		// This score beats the record and takes today's date, while 30 s leaves the longest game
		// at 200 s.
		Statistics.SetHighScore(20, 30);
		Assert.Equal(20, Statistics.GetHighScore());
		Assert.Equal(DateTime.Now.ToString("d.M.yyyy"), Statistics.GetFormatedHighScoreDate());
		Assert.Equal("0:03:20", Statistics.GetFormatedLongestTimePlayed());
	}

	[Fact]
	public void RoundEndsOnTheBottleAndTheMenuShowsItsStatistics () {
		Program.StartAt("igra1");
		Igra igra = PlayRound();
		// This gives whole seconds as h:mm:ss, the same text Statistics gives for any game under a
		// day.
		string poeni = igra.poeni.ToString(), vreme = TimeSpan.FromSeconds(Mathf.FloorToInt(igra.vreme)).ToString(@"h\:mm\:ss");
		Assert.Equal(poeni, Get<Text>("txtScore").text);
		Do("wait 1");
		Assert.Equal("Prikazi", Get<Animator>("MeniEndScore").trigger);
		Assert.Equal(poeni, Get<Text>("txtEndScore").text);
		Assert.Equal("0", Get<Text>("txtHighScore").text);
		Assert.Null(GameObject.Find("btnPause"));
		Do("click btnHome", "wait 1");
		Assert.Equal("meni", Application.loadedLevelName);
		Assert.Equal(vreme, Get<TextMesh>("txtPlayTime").text);
		Assert.Equal(poeni, Get<TextMesh>("txtFruitsCollected").text);
		Assert.Equal("1", Get<TextMesh>("txtGamesPlayed").text);
		Assert.Equal(poeni, Get<TextMesh>("txtHS").text);
		Assert.Equal(vreme, Get<TextMesh>("txtHSPlayTime").text);
		Assert.Equal(DateTime.Now.ToString("d.M.yyyy"), Get<TextMesh>("txtHSDate").text);
	}

	[Fact]
	public void EndMenuRestartsAndTheNewHighScoreSoundPlaysOnlyAfterARecord () {
		Program.StartAt("igra1");
		PlayRound();
		Do("wait 2");
		Assert.Equal(1, Count("sound newHighScore"));
		// A record of 1000 can't be beaten in the second round, so newHighScore must not sound
		// again. Zero seconds leaves the longest game unchanged.
		Statistics.SetHighScore(1000, 0);
		Do("click btnRestart");
		// The scene does not reload within the click's frame; the reload comes within the next
		// second.
		Assert.Equal(1, Count("scene igra1"));
		Do("wait 1");
		Assert.Equal(2, Count("scene igra1"));
		PlayRound();
		Do("wait 2");
		Assert.Equal(2, Count("sound gameOver"));
		Assert.Equal(1, Count("sound newHighScore"));
	}

	[Fact]
	public void SoundSwitchesFlipInTheMenuAndHoldInTheGame () {
		Program.StartAt("meni");
		Do("click btnSound");
		Assert.False(Get<SpriteRenderer>("imgSoundOn").enabled);
		Assert.True(Get<SpriteRenderer>("imgSoundOff").enabled);
		Assert.True(Get<AudioSource>("AUDIO").mute);
		Do("click btnFX");
		Assert.False(Get<SpriteRenderer>("imgFXOn").enabled);
		Assert.True(Get<SpriteRenderer>("imgFXOff").enabled);
		// Only the sound switch's click is heard. The FX click turns effects off and stays silent,
		// so the switch takes hold before its own click sound.
		Assert.Equal(1, Count("sound btnClick"));
		Do("click btnPlay", "wait 0.1");
		Assert.Equal("imgSoundOff", Get<Image>("btnSound").sprite.name);
		Assert.Equal("imgFXOff", Get<Image>("btnFX").sprite.name);
		Assert.True(Get<AudioSource>("AUDIO").mute);
		Do("click btnSound", "click btnFX");
		Assert.Equal("imgSoundOn", Get<Image>("btnSound").sprite.name);
		Assert.Equal("imgFXOn", Get<Image>("btnFX").sprite.name);
		Assert.False(Get<AudioSource>("AUDIO").mute);
		// The sound click is silent here because FX is off; the FX click turns FX on and is heard.
		Assert.Equal(2, Count("sound btnClick"));
	}

	[Fact]
	public void StatsPanelCoversTheOtherMenuButtons () {
		Program.StartAt("meni");
		Animator stats = Get<Animator>("MENI_stats");
		Do("click btnStat");
		Assert.Equal("tStatsDown", stats.trigger);
		Do("click btnPlay", "wait 0.5");
		Assert.Equal("meni", Application.loadedLevelName);
		Do("click btnStatClose");
		Assert.Equal("tStatsUp", stats.trigger);
		Do("click btnPlay");
		// No wait is needed, because a scene asked for during a frame loads at the end of that
		// frame.
		Assert.Equal("igra1", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeInTheMenuQuits () {
		Program.StartAt("meni");
		Do("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void JumpMovesTheCameraAndShiftsEachBackgroundLayer () {
		Program.StartAt("igra1");
		Do("tap", "wait 0.5");
		float put = Camera.main.transform.position.y - 5;
		Assert.True(put > 1);
		foreach (GameObject bg in GameObject.FindGameObjectsWithTag("background")) {
			// Orders 0, 10 and 20 lower the layers by none, half and all of the rise. For example,
			// a rise of 2 gives y 5, 4 and 3.
			Assert.Equal(5 - put * bg.renderer.sortingOrder / 20f, bg.transform.position.y, 3);
		}
	}

	[Fact]
	public void PatternOfItemsFallsAfterTwentySeconds () {
		Program.StartAt("igra1");
		// The list is cleared so that Until waits for a new pattern, not one left by an earlier
		// test.
		ItemiPaterni.pozicije.Clear();
		Do("tap");
		Until(() => ItemiPaterni.pozicije.Count > 0);
		Assert.InRange(Camera.main.GetComponent<Igra>().vreme, 19.9f, 20.1f);
		// With offset o, cell (x, y) lands at x = (o + x - 3) × 1.33 and y = 19 + y × 1.33. For
		// example, cell (0, 0) with offset 0 lands at -3.99, 19.
		Vector3[] items = GameObject.FindGameObjectsWithTag("item").Select(o => o.transform.position).ToArray();
		// some column offset places every cell that fits in the seven columns
		Assert.Contains(Enumerable.Range(0, 7), o => ItemiPaterni.pozicije.All(p => p.x + o >= 7
			|| items.Any(i => Math.Abs(i.x - (o + p.x - 3) * 1.33f) < 0.01f && Math.Abs(i.y - (19 + p.y * 1.33f)) < 0.01f)));
	}

	[Fact]
	public void PatternRowGivesACellForEachColumnIndex () {
		// only pattern 6 has seven rows; its row 3 is "0,2,4"
		for (int i = 0; i < 1000 && ItemiPaterni.brRedova != 7; i++) ItemiPaterni.OdaberiPatern();
		Assert.Equal(13, ItemiPaterni.pozicije.Count);
		// Each cell's x is a column index read from the row, and its y is the row's index.
		Assert.Equal(new[] { new Vector2(0, 3), new Vector2(2, 3), new Vector2(4, 3) }, ItemiPaterni.pozicije.Where(p => p.y == 3));
	}

	[Fact]
	public void ItemsFallBelowTheScreenBackIntoThePool () {
		Program.StartAt("igra1");
		Assert.NotNull(GameObject.Find("TAP_TILT"));
		// Two seconds of tilt -1 take the pet about ten units left, out of reach, so the items
		// fall past it.
		Do("tap", "tilt -1", "wait 2", "tilt 0");
		Assert.Null(GameObject.Find("TAP_TILT"));
		Item item = Get<Item>("IT_0");
		Until(() => !item.enabled);
		Assert.Equal(100, item.transform.position.y);
		Until(() => item.enabled);
		Assert.True(item.transform.position.y > 10);
		// A single IT_0 shows the item came back from the pool rather than being made anew.
		Assert.Single(Engine.objects, o => o.name == "IT_0");
	}

	[Fact]
	public void PauseStopsTheGameUntilResumed () {
		Statistics.SetHighScore(7, 0);
		Program.StartAt("igra1");
		Do("tap", "tilt -1", "wait 1", "tilt 0", "key escape");
		Igra igra = Camera.main.GetComponent<Igra>();
		Transform item = GameObject.Find("IT_0").transform;
		float vreme = igra.vreme, y = item.position.y;
		Assert.Equal("Prikazi", Get<Animator>("MeniPauza").trigger);
		Assert.Equal(igra.poeni.ToString(), Get<Text>("txtPGameScore").text);
		// Twenty paused seconds move nothing, and a second escape does not resume the game.
		Do("wait 20", "key escape");
		Assert.False(Get<Button>("btnPause").interactable);
		Assert.Equal(vreme, igra.vreme);
		Assert.Equal(y, item.position.y);
		Assert.Empty(GameObject.FindGameObjectsWithTag("boca"));
		// The pause menu opened only once; the second escape did not open it again.
		Assert.Equal(1, Count("sound showPopup"));
		Do("click btnPlay", "wait 1");
		Assert.Equal("Sakrij", Get<Animator>("MeniPauza").trigger);
		Assert.True(Get<Button>("btnPause").interactable);
		Assert.True(igra.vreme > vreme && item.position.y < y);
		Do("click btnPause", "click btnHome2", "wait 1");
		Assert.Equal("meni", Application.loadedLevelName);
	}
}
