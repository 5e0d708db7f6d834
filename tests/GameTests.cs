/*
 * Plays the example's scene through Game.Launch and Game.Run as a player would, then checks the
 * scene, the saved prefs file, GameController's fields and the lines written to the console. Each
 * test starts from Launch, which clears the saved file, seeds any saved values, puts back the
 * GameController statics and sign-in state that outlive a test, and captures the console so the
 * stubs' lines can be searched. Helpers read the side of the enemy due next from the sign of its
 * x, and PlayHitMiss plays a round of one hit and one miss. The tests run one at a time because
 * the scene, input, console and prefs file are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The jobs, played through the example's scene and commands as a player would.</summary>
public class GameTests
{
	/// <summary>
	/// GameController's private clock, read and preset by reflection so tests can check or fix the
	/// seconds left.
	/// </summary>
	static readonly FieldInfo timeLeft = typeof (GameController).GetField ("timeLeft", BindingFlags.Instance | BindingFlags.NonPublic);
	/// <summary>
	/// Holds everything written to the console after Launch; each test instance gets its own
	/// writer, and Launch empties it.
	/// </summary>
	readonly StringWriter said = new StringWriter ();

	/// <summary>A new launch, from the saved progress given, with the statics a launch starts from.</summary>
	void Launch (params (string key, int value)[] saved)
	{
		// Deleting the file first means only the pairs given are saved, so a launch with none
		// starts with no progress.
		File.Delete (PlayerPrefs.file);
		foreach ((string key, int value) in saved) {
			PlayerPrefs.SetInt (key, value);
		}
		// LoadLevel only clears the scene list, so these statics keep the values an earlier test
		// or load left and must be put back to a first launch's before Game.Launch.
		GameController.titleScreen = true;
		GameController.gameStartInit = 0;
		GameController.bPause = false;
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		said.GetStringBuilder ().Clear ();
		// Set before Game.Launch so the sign-in, analytics and ad lines written in the first frame
		// are captured.
		Console.SetOut (said);
		Game.Launch ();
	}

	static GameController Controller => GameObject.Find ("GameController").GetComponent<GameController> ();

	static bool Shows (string name) => GameObject.Find (name) != null;

	static string TextOf (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	static GameObject Enemy (int number) => GameObject.Find ("Przeciwnik" + number);

	/// <summary>The side of the enemy due next, and the other one.</summary>
	static string Due => Enemy (Controller.EnemyNum).transform.position.x < 0 ? "left" : "right";

	static string Other => Due == "left" ? "right" : "left";

	/// <summary>Puts the enemy due next on the side given.</summary>
	static void Place (string side)
	{
		// Vector3 is a struct, so the copy is changed and written back; the two x values are the
		// enemy columns Build uses.
		Vector3 position = Enemy (Controller.EnemyNum).transform.position;
		position.x = side == "left" ? -0.166f : 0.211f;
		Enemy (Controller.EnemyNum).transform.position = position;
	}

	/// <summary>
	/// Striking the due side scores 1, then striking the other side ends the round, so later checks
	/// see a final score of 1.
	/// </summary>
	void PlayHitMiss ()
	{
		Game.Run ("play");
		Game.Run (Due);
		Game.Run (Other);
	}

	[Fact]
	public void TitleScreenShowsOnFirstLoadAndNoStrikeWorks ()
	{
		Launch (("recordScore", 5));
		Assert.True (Shows ("title2") && Shows ("PlayLong") && Shows ("Podium"));
		Assert.False (Shows ("Share") || Shows ("Play") || Shows ("Menu") || Shows ("ChangeCharacter") || Shows ("Score") || Shows ("TapLeft") || Shows ("Przeciwnik1"));
		Assert.Equal (new[] { "Character0" }, GameObject.FindGameObjectsWithTag ("character").Select (o => o.name));
		// Menu is inactive on the title screen, so Find cannot see BestScoreLabel and the scene
		// list is searched directly.
		Assert.Equal (73, GameObject.scene.First (o => o.name == "BestScoreLabel").GetComponent<Text> ().fontSize);
		Assert.Equal (5, Controller.recordScore);
		foreach (string line in new[] { "tracking started", "signed in", "banner shown", "AppnextTrack.track(com.unity3d.player.UnityPlayer.currentActivity)" }) {
			Assert.Contains (line, said.ToString ());
		}
		// On the title screen neither key strikes, so no hit count is saved.
		Game.Run ("left");
		Game.Run ("right");
		Assert.False (PlayerPrefs.HasKey ("hits"));
	}

	[Fact]
	public void PlayStartsARoundAndLaterLoadsFlipTowerAndBackground ()
	{
		Launch ();
		Game.Run ("play");
		Assert.False (Shows ("title2") || Shows ("PlayLong") || Shows ("Podium"));
		Assert.True (Shows ("Score") && Shows ("tower") && Controller.gameOn);
		Assert.Equal (2, GameController.gameStartInit);
		// Each play loads the scene again; over 20 loads the tower and the background are each
		// expected to be seen both shown and hidden.
		bool[] towers = Enumerable.Range (0, 20).Select (_ => { Game.Run ("play"); return Shows ("tower"); }).ToArray ();
		bool[] backgrounds = Enumerable.Range (0, 20).Select (_ => { Game.Run ("play"); return Shows ("Background"); }).ToArray ();
		Assert.True (towers.Distinct ().Count () == 2 && backgrounds.Distinct ().Count () == 2);
	}

	[Fact]
	public void StrikeOnTheEnemysSideHitsItAndTheOtherSideEndsTheRound ()
	{
		Launch ();
		Game.Run ("play");
		Place ("right");
		Game.Run ("right");
		GameObject character = GameObject.Find ("Character0");
		// Striking right turns the character to 180 degrees about y; the left strike below turns
		// it back to 0.
		Assert.Equal (180, character.transform.rotation.eulerAngles.y);
		Assert.False (Shows ("TapLeft") || Shows ("TapRight"));
		// After the first hit enemy 2 has moved up from the second row at -0.2498 to the top row.
		Assert.Equal (-0.0104f, Enemy (2).transform.position.y);
		Place ("left");
		Game.Run ("left");
		Assert.Equal (0, character.transform.rotation.eulerAngles.y);
		// Two hits give a score of 2, which is also saved as the hit count, and make enemy 3 the
		// one due next.
		Assert.Equal ("2", TextOf ("Score"));
		Assert.Equal (2, PlayerPrefs.GetInt ("hits"));
		Assert.Equal (3, Controller.EnemyNum);
		Assert.Contains ("sound: AtackSound", said.ToString ());
		// A wrong touch and a key press in the same frame: the round ends and the key strikes no more.
		Place ("left");
		Input.key = "left";
		Game.Run ("touch 1000 900");
		Assert.True (Shows ("ScoreMenu"));
		// The touch on the right half of the 1080-wide screen missed the enemy on the left; the
		// character still faces 180 because the left key, which would turn it to 0, was not taken.
		Assert.Equal (180, character.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void TimerRunsFromTheFirstHitAndEndsTheRoundBelowZero ()
	{
		Launch ();
		Game.Run ("play");
		Game.Run ("wait 1");
		// No hit yet, so after a second of frames the clock still stands at its starting 2.5.
		Assert.Equal (2.5f, (float)timeLeft.GetValue (Controller));
		Game.Run (Due);
		Game.Run ("wait 1");
		// Expected fill: 2.5 plus the 0.3 bonus for a low score, less the second waited, is 1.8
		// out of a full bar of 5, so 0.36.
		Assert.Equal (1.8f / 5, GameObject.Find ("progressbarBackground").GetComponent<Image> ().fillAmount, 3);
		// Two more seconds take 1.8 below zero, which ends the round.
		Game.Run ("wait 2");
		Assert.True (Shows ("ScoreMenu"));
		Assert.False (Controller.gameOn);
	}

	[Fact]
	public void GameOverSavesAndSubmitsTheRecordAndShowsTheMenu ()
	{
		Launch ();
		PlayHitMiss ();
		foreach (string line in new[] { "music stops", "sound: GameOverSound", "1 submitted to LEADERBOARD_ID_SCORE", "1 submitted to LEADERBOARD_ID_HITS" }) {
			Assert.Contains (line, said.ToString ());
		}
		// A score of 1 beats the default of 0, so it is saved and shown as the best.
		Assert.Equal (1, PlayerPrefs.GetInt ("recordScore"));
		Assert.Equal ("1", TextOf ("ScoreMenu"));
		Assert.Equal ("1", TextOf ("BestScore"));
		Assert.False (Shows ("Score") || Shows ("Progressbar") || Shows ("Przeciwnik1"));
	}

	[Fact]
	public void MenuShowsTheButtonsAfterTheGameOverScreen ()
	{
		Launch ();
		PlayHitMiss ();
		Assert.True (Shows ("Share") && Shows ("Play") && Shows ("Podium"));
		// Game.Run sends showButtons once ScoreMenu shows, so after PlayHitMiss the menu's buttons
		// are up.
		Assert.False (Shows ("PlayLong"));
	}

	[Fact]
	public void ClickAndTouchOnPodiumSignInAndOpenTheLeaderboard ()
	{
		Launch ();
		// 900,1800 is the centre of the podium's 200 by 200 colliders, so both the click and the
		// touch land on it.
		foreach (string command in new[] { "click 900 1800", "touch 900 1800" }) {
			// Signed out before each press so the sign-in has to come from the podium press
			// itself.
			GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
			said.GetStringBuilder ().Clear ();
			Game.Run (command);
			Assert.Equal (GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
			Assert.Contains ("signed in", said.ToString ());
			Assert.Contains ("leaderboards shown", said.ToString ());
		}
	}

	[Fact]
	public void PauseShowsItsLabelAndStopsStrikesAndTimer ()
	{
		Launch ();
		Game.Run ("play");
		Game.Run (Due);
		Game.Run ("pause");
		float left = (float)timeLeft.GetValue (Controller);
		// Striking the due side while paused must not score, and a second of frames must not move
		// the clock.
		Game.Run (Due);
		Game.Run ("wait 1");
		Assert.True (Shows ("pauseNapis"));
		Assert.Equal (1, Controller.score);
		Assert.Equal (left, (float)timeLeft.GetValue (Controller));
		Game.Run ("pause");
		Assert.False (Shows ("pauseNapis"));
	}

	[Fact]
	public void SoundOffMutesHidesTheIconAndPlaysNoSound ()
	{
		Launch (("sound", 0));
		Assert.False (Shows ("Sound"));
		Game.Run ("sound 1");
		Assert.True (Shows ("Sound"));
		Game.Run ("sound 0");
		Assert.False (Shows ("Sound"));
		Assert.True (GameObject.Find ("GameController").GetComponent<AudioSource> ().mute);
		Game.Run ("play");
		// Two hits and a miss, each of which plays a clip when sound is on.
		Place ("left");
		Game.Run ("left");
		Place ("right");
		Game.Run ("right");
		Game.Run (Other);
		Assert.DoesNotContain ("sound:", said.ToString ());
	}

	[Fact]
	public void ActiveCharacterIsGivenTheRecordAndHits ()
	{
		Launch (("recordScore", 7), ("hits", 9));
		Animator animator = GameObject.Find ("Character0").GetComponent<Animator> ();
		Assert.Equal (7, animator.parameters["score"]);
		Assert.Equal (9, animator.parameters["hits"]);
	}

	[Fact]
	public void ResetClearsSavedProgressAndAchievements ()
	{
		Launch (("recordScore", 5), ("hits", 9), ("iCharacter", 1));
		Game.Run ("reset");
		// Reset is expected to set the keys to 0 rather than delete them.
		Assert.True (new[] { "recordScore", "hits", "iCharacter" }.All (key => PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt (key) == 0));
		Assert.Contains ("all achievements reset", said.ToString ());
	}

	[Fact]
	public void BonusFollowsTheScoreBandOnBothSidesAndTheClockIsCappedAtFive ()
	{
		Launch ();
		Game.Run ("play");
		// Scores come in pairs at each band edge, such as 251 and 250, so the expected bonus steps
		// from 0.21 to 0.2 just above 250; a score of 10 gets 0.3.
		int[] scores = { 251, 250, 201, 200, 181, 180, 151, 150, 101, 100, 81, 80, 61, 60, 41, 40, 21, 20, 11, 10 };
		float[] bonuses = { 0.2f, 0.21f, 0.21f, 0.22f, 0.22f, 0.23f, 0.23f, 0.24f, 0.24f, 0.25f, 0.25f, 0.26f, 0.26f, 0.27f, 0.27f, 0.28f, 0.28f, 0.29f, 0.29f, 0.3f };
		for (int i = 0; i < scores.Length * 2; i++) {
			string side = i % 2 == 0 ? "left" : "right";
			// Setting one below makes the strike raise the score to the listed value; each score
			// is tried once on each side.
			Controller.score = scores[i / 2] - 1;
			// With the clock at 1 and startTimer cleared, the check to four places leaves no room
			// for a 1/60 s frame of countdown, and 1 plus any bonus stays under the cap.
			Controller.startTimer = false;
			timeLeft.SetValue (Controller, 1f);
			Place (side);
			Game.Run (side);
			Assert.Equal (1 + bonuses[i / 2], (float)timeLeft.GetValue (Controller), 4);
		}
		// The score is now 10, so this hit reaches 11, worth 0.29; 4.9 plus 0.29 is held at 5.
		timeLeft.SetValue (Controller, 4.9f);
		Controller.startTimer = false;
		Game.Run (Due);
		Assert.Equal (5f, (float)timeLeft.GetValue (Controller));
	}

	[Fact]
	public void EitherValueUnlocksASavedCharacterAndAnAchievement ()
	{
		// Saved index 3 counts with a record of 300 or with 900 hits alone, while 299 and 899 fall
		// short; indexes 8 and -1 are expected to give Character0.
		foreach ((int saved, int record, int hits, string active) in new[] { (3, 300, 0, "Character3"), (3, 0, 900, "Character3"), (3, 299, 899, "Character0"), (8, 9999, 9999, "Character0"), (-1, 0, 0, "Character0") }) {
			Launch (("iCharacter", saved), ("recordScore", record), ("hits", hits));
			Assert.Equal (active, GameObject.FindGameObjectsWithTag ("character").Single ().name);
		}
		// The round's hit adds to the saved hits, so 899 becomes 900; a record of 150 reaches
		// achievement 2 although the round scores only 1.
		foreach ((int record, int hits, int reached) in new[] { (150, 0, 2), (0, 899, 3) }) {
			Launch (("recordScore", record), ("hits", hits));
			PlayHitMiss ();
			Assert.Contains ($"ACHIEVEMENT_ID_{reached} unlocked", said.ToString ());
			Assert.DoesNotContain ($"ACHIEVEMENT_ID_{reached + 1} unlocked", said.ToString ());
		}
	}

	[Fact]
	public void InterstitialIsLoadedAndShownOnEveryFifthLoad ()
	{
		foreach ((int load, string unit) in new[] { (10, "0000000002"), (20, "0000000003"), (6, null) }) {
			Launch ();
			// Play raises the load count by one, so presetting load - 1 makes the round's load the
			// one named; loads 10 and 20 load and show an interstitial, load 6 shows none.
			GameController.gameStartInit = load - 1;
			PlayHitMiss ();
			if (unit == null) {
				Assert.DoesNotContain ("AdMob: interstitial", said.ToString ());
			} else {
				Assert.Contains ($"interstitial ca-app-pub-0000000000000000/{unit} loaded", said.ToString ());
				Assert.Contains ($"interstitial ca-app-pub-0000000000000000/{unit} shown", said.ToString ());
			}
		}
	}

	[Fact]
	public void TouchInTheTopQuarterDoesNotStrike ()
	{
		Launch ();
		Game.Run ("play");
		Place ("left");
		// Touch y counts from the bottom; 1440 is three quarters of the 1920 height and does not
		// strike, 1439 does, with x 100 on the left half.
		Game.Run ("touch 100 1440");
		Assert.Equal (0, Controller.score);
		Game.Run ("touch 100 1439");
		Assert.Equal (1, Controller.score);
	}

	[Fact]
	public void HitEnemyComesBackOnTheBottomRowOnlyWhenItIsEmpty ()
	{
		Launch ();
		Game.Run ("play");
		Game.Run (Due);
		// After one hit enemies 2 to 4 move up a row and enemy 5 drops from the top to the empty
		// bottom row, while enemy 1, just hit, waits on top with its collider off.
		Assert.Equal (-0.745f, Enemy (5).transform.position.y);
		Assert.Equal (-0.0104f, Enemy (1).transform.position.y);
		Assert.Equal (-0.4899f, Enemy (4).transform.position.y);
		Assert.False (Enemy (1).GetComponent<Collider2D> ().enabled);
		// The second hit moves enemy 4 up again and brings enemy 1 back on the now empty bottom
		// row, on either side, with its collider on.
		Game.Run (Due);
		Assert.Equal (-0.2498f, Enemy (4).transform.position.y);
		Assert.Equal (-0.745f, Enemy (1).transform.position.y);
		Assert.Contains (Enemy (1).transform.position.x, new[] { -0.166f, 0.211f });
		Assert.True (Enemy (1).GetComponent<Collider2D> ().enabled);
	}

	[Fact]
	public void RecordIsSavedOnlyWhenBeatenAndNothingIsSubmittedWhenSignedOut ()
	{
		// A record of 5 is not beaten by a score of 1, so it stays and no record score is
		// submitted.
		Launch (("recordScore", 5));
		PlayHitMiss ();
		Assert.Equal (5, PlayerPrefs.GetInt ("recordScore"));
		Assert.DoesNotContain ("LEADERBOARD_ID_SCORE", said.ToString ());
		Launch ();
		// Launch signs in, so the state is reset after it to play the round signed out.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		PlayHitMiss ();
		Assert.Equal (1, PlayerPrefs.GetInt ("recordScore"));
		Assert.DoesNotContain ("submitted", said.ToString ());
		Assert.DoesNotContain ("unlocked", said.ToString ());
	}
}
