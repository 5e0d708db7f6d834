// The start: plays Unity's part. It builds the scene, runs its frames and hands in, as the player's
// input, the commands typed on standard input, one a line; after each it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	const string Commands = "commands: left, right, touch X Y, click X Y, wait S, play, reset, sound 0|1, pause";
	static bool menuPlayed;

	public static void Main ()
	{
		Launch ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	/// <summary>A launch: the scene is loaded and its first frame runs.</summary>
	public static void Launch ()
	{
		Application.build = Build;
		Application.LoadLevel (0);
		Run ("wait 0");
	}

	/// <summary>The scene: the objects the scripts look up by name or tag, with their components.</summary>
	static void Build ()
	{
		menuPlayed = false;
		GameObject menu = new GameObject ("Menu", "menu");
		new GameObject ("GameOver", null, menu).AddComponent<GameOver> ();
		foreach (string name in new[] { "ScoreLabel", "ScoreMenu", "BestScoreLabel", "BestScore" }) {
			new GameObject (name, null, menu).AddComponent<Text> ();
		}
		GameObject select = new GameObject ("ChangeCharacter", "selectCharacter");
		foreach (string name in new[] { "YouNeed", "BestScoreLabelChangeCharacter", "OR", "BestHitsLabelChangeCharacter", "Unlocked", "ScoreLabelChangeCharacter", "HitsLabelChangeCharacter" }) {
			new GameObject (name, name == "YouNeed" ? "youNeed" : null, select).AddComponent<Text> ();
		}
		new GameObject ("Background", "background");
		new GameObject ("tower");
		new GameObject ("title2");
		new GameObject ("PlayLong");
		new GameObject ("Sound");
		new GameObject ("pauseNapis");
		new GameObject ("Share", "buttons");
		new GameObject ("Play", "buttons");
		GameObject podium = new GameObject ("Podium", "buttons");
		podium.transform.position = new Vector3 (900, 1800, 0);
		podium.AddComponent<Collider2D> ().size = new Vector2 (200, 200);
		podium.AddComponent<Collider> ().size = new Vector2 (200, 200);
		podium.AddComponent<Ladeboards> ();
		new GameObject ("Score", "score").AddComponent<Text> ();
		GameObject bar = new GameObject ("progressbarBackground", null, new GameObject ("Progressbar", "score"));
		bar.AddComponent<Image> ();
		bar.AddComponent<progressBar> ();
		new GameObject ("TapLeft", "tap");
		new GameObject ("TapRight", "tap");
		for (int i = 0; i < 8; i++) {
			GameObject character = new GameObject ("Character" + i, "character");
			character.transform.position = new Vector3 (-0.0489f, 0.25f, 0);
			character.AddComponent<Animator> ();
			character.AddComponent<Collider2D> ();
		}
		// Four rows from the top down; enemy 5 waits on the top row as one just hit, with its
		// collider off, and comes back on the bottom row after the first hit.
		float[] rows = { -0.0104f, -0.2498f, -0.4899f, -0.745f, -0.0104f };
		for (int i = 1; i <= 5; i++) {
			GameObject enemy = new GameObject ("Przeciwnik" + i, "enemy");
			enemy.transform.position = new Vector3 (UnityEngine.Random.Range (1, 3) == 2 ? -0.166f : 0.211f, rows[i - 1], 0);
			enemy.AddComponent<Collider2D> ().enabled = i < 5;
		}
		GameObject controller = new GameObject ("GameController");
		controller.AddComponent<AudioSource> ();
		GameController game = controller.AddComponent<GameController> ();
		game.AtackSound = new AudioClip { name = "AtackSound" };
		game.GameOverSound = new AudioClip { name = "GameOverSound" };
	}

	/// <summary>Runs one command, for at least one frame of 1/60 s.</summary>
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip (1).Select (word => float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray ();
		string form = words.Length == 0 || numbers.Any (float.IsNaN) ? "" : words[0] + numbers.Length;
		GameObject controller = GameObject.Find ("GameController");
		float seconds = 0;
		switch (form) {
		case "left0":
		case "right0":
			Input.key = words[0];
			break;
		case "touch2":
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 (numbers[0], numbers[1]) } };
			break;
		case "click2":
			Input.mouse = true;
			Input.mousePosition = new Vector2 (numbers[0], numbers[1]);
			break;
		case "wait1":
			seconds = numbers[0];
			break;
		case "play0":
			controller.SendMessage ("Newgame");
			break;
		case "reset0":
			controller.SendMessage ("resetGame");
			break;
		case "sound1":
			GameController.sound = (int)numbers[0];
			break;
		case "pause0":
			GameController.bPause = !GameController.bPause;
			break;
		default:
			Console.WriteLine (Commands);
			return;
		}
		for (int frame = 0; frame < Math.Max (1, (int)Math.Round (seconds * 60)); frame++) {
			Host.Frame (1 / 60f);
		}
		// The game-over screen's animation event, once the menu shows.
		if (!menuPlayed && GameObject.Find ("ScoreMenu") != null) {
			menuPlayed = true;
			GameObject.Find ("GameOver").SendMessage ("showButtons");
		}
		Show ();
	}

	static void Show ()
	{
		Console.WriteLine ("screen: " + string.Join (" ", GameObject.scene.Where (o => o.activeInHierarchy).Select (Describe)));
		GameController game = GameObject.Find ("GameController").GetComponent<GameController> ();
		GameObject next = GameObject.Find ("Przeciwnik" + game.EnemyNum);
		if (game.gameOn && next != null) {
			Console.WriteLine ("next enemy: " + (next.transform.position.x < 0 ? "left" : "right"));
		}
	}

	static string Describe (GameObject o)
	{
		Text text = o.GetComponent<Text> ();
		Image image = o.GetComponent<Image> ();
		Animator animator = o.GetComponent<Animator> ();
		if (text != null && text.text != "") {
			return o.name + "=" + text.text;
		}
		if (image != null) {
			return o.name + "=" + image.fillAmount.ToString ("F2", CultureInfo.InvariantCulture);
		}
		if (animator != null) {
			return o.name + "(" + string.Join (", ", animator.parameters.Select (p => p.Key + " " + p.Value)) + ")";
		}
		return o.tag == "enemy" ? o.name + o.transform.position : o.name;
	}
}
