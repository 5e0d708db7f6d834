/*
 * Runs one round of a tap-left-or-right game. Start restores the saved record, hits, sound setting
 * and chosen character, then either sets up the title screen (on the first load only) or starts
 * play, loading an interstitial ad on some loads. Update turns each touch in the lower screen, or
 * each arrow key, into Left or Right; these place the character and call checkEnemy. A hit scores,
 * adds time and shifts the five enemies up through moveEnemys, while a miss or an empty timer
 * calls gameOverFunction. Static gameStartInit counts the scene loads that Newgame triggers and
 * drives the ad cadence and the random scenery, while progress lives in PlayerPrefs and goes to
 * Play Games leaderboards and achievements.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Diagnostics;

public class GameController : MonoBehaviour
{

		private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000001";
		private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000002"; //with video ad
		private const string MY_INTERSTISIALS_AD_UNIT_ID_WITHOUT_VIDEO = "ca-app-pub-0000000000000000/0000000003";
		/// <summary>
		/// True while the character stands on the left; Left and Right flip it, and checkEnemy
		/// reads it to decide which side the tap was for.
		/// </summary>
		public bool LeftPosition=true;
		/// <summary>
		/// Seconds left on the round timer, capped at 5 by checkEnemy. The progress bar shows
		/// timeLeft / 5, so the starting 2.5 shows half full, and it only runs down once the first
		/// hit sets startTimer.
		/// </summary>
		private float timeLeft = 2.5f;
		/// <summary>
		/// Number of the enemy that must be hit next, cycling 1 to 5 to match the objects named
		/// "Przeciwnik" + EnemyNum.
		/// </summary>
		public int EnemyNum=1;
		private Animator _anim;
		public bool atack;
		//Background
		public static int sound;
		/// <summary>
		/// Static, so it survives scene reloads; it is true only until the first Start takes the
		/// title screen path.
		/// </summary>
		static public bool titleScreen =true;
		public static bool bPause;
		public static bool bPauseTmp;
		public float targetRatio = 9f / 16f;
		public bool bAd = true;
		//Score
		public Text scoreText;
		public Text gameOverscoreText;
		public Text gameOverRecordText;
		public GUIText timerText;
		//Sound
		public AudioClip AtackSound;
		public AudioClip GameOverSound;
		public AudioSource audioSource;

		// Variables
		public int score;
		public int hits;
		public int hitsTmp;
		public int recordScore;
		public int iCharacter;
		//GameOber Screen
		public GameObject[] gameOver;
		//add Character
		public GameObject[] changeCharacter;
		public GameObject[] youNeed;
		//play
		public GameObject[] taps;
		public GameObject[] oButtons;
		public GameObject[] oScore;
		public GameObject[] oEnemys;
		public GameObject[] oBackground;

		public GameObject oProgressbar;
		public GameObject oTitle;
		public GameObject oSound;
		public GameObject oShare;
		public GameObject oPlay;
		public GameObject oPlayLong;
		public GameObject oPause;
		public GameObject oTower;
		public bool gameOn;
		public bool startTimer;

		public GameObject[] oCharacters;
		public string sCharacter;
		public Shader shader1;
		public Shader shader2;
		/// <summary>
		/// Counts Start calls across scene reloads. On every fifth one Start loads an interstitial
		/// and showAds shows it.
		/// </summary>
		public static int gameStartInit;

		/// <summary>
		/// Unlock thresholds per character index, as {record score, total hits}, where row 0 needs
		/// nothing. A row counts as reached when either value is met, e.g. row 2 needs a record of
		/// 150 or 450 lifetime hits.
		/// </summary>
		private int [,] charactersCase = new int[,]{
			{0,0},
			{75,300},
			{150,450},
			{300,900},
			{600,1800},
			{800,2400},
			{1000,3000},
			{1250,4000}
		};
		/// <summary>
		/// Achievement ids indexed like the rows of charactersCase; unlockAchivment starts at 1, so
		/// entry 0 is never used.
		/// </summary>
		private string [] charactersCaseGoogleIds = new string[]{
			"",
			"ACHIEVEMENT_ID_1", 
			"ACHIEVEMENT_ID_2", 
			"ACHIEVEMENT_ID_3", 
			"ACHIEVEMENT_ID_4", 
			"ACHIEVEMENT_ID_5",
			"ACHIEVEMENT_ID_6", 
			"ACHIEVEMENT_ID_7"
		};
		private string [] charactersCaseAppleIds = new string[]{
			"",
			"APPLE_ACHIEVEMENT_ID_1", 
			"APPLE_ACHIEVEMENT_ID_2", 
			"APPLE_ACHIEVEMENT_ID_3", 
			"APPLE_ACHIEVEMENT_ID_4", 
			"APPLE_ACHIEVEMENT_ID_5",
			"APPLE_ACHIEVEMENT_ID_6", 
			"APPLE_ACHIEVEMENT_ID_7"
		};

		private GoogleMobileAdBanner banner1;

		void Start () {
				SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking ();

				audioSource = GetComponent<AudioSource>();
				UnityEngine.Debug.Log ("game is started");
				// From the third load on, the tower and the background objects are each shown or
				// hidden with even odds, since Random.Range(1, 3) on ints returns 1 or 2.
				gameStartInit++;
				if (gameStartInit >= 3) {
						oTower = GameObject.Find ("tower"); 
						
						if (UnityEngine.Random.Range (1, 3) == 2) {
								if (oTower != null) {
										oTower.SetActive (true);
								}
						} else {
								if (oTower != null) {
										oTower.SetActive (false);
								}
						}
						oBackground = GameObject.FindGameObjectsWithTag ("background");
						if (UnityEngine.Random.Range (1, 3) == 2) {
				
								for (int i = 0; i < oBackground.Length; i++) {
					
										oBackground [i].SetActive (true);
					
								}
						} else {
								for (int i = 0; i < oBackground.Length; i++) {			
										oBackground [i].SetActive (false);
								}
						}
				}

				//Scores
				if (PlayerPrefs.HasKey ("recordScore")) {	
						// A missing key gives 0 for the record and for hits, and 1 (sound on) for
						// sound.
						recordScore = PlayerPrefs.GetInt ("recordScore");
				} else {
						recordScore = 0;
				}
				if (PlayerPrefs.HasKey ("hits")) {
						hits = PlayerPrefs.GetInt ("hits");
				} else {
						hits = 0;
				}
				if (PlayerPrefs.HasKey ("sound")) {
						sound = PlayerPrefs.GetInt ("sound");
				} else {
						sound = 1;
				}
				
				//Sound
				oSound = GameObject.Find ("Sound"); 
				// A sound value of 0 mutes audio and hides the Sound object. Update repeats this
				// every frame, so any change to the static value takes effect.
				if (sound == 0) {
						audioSource.mute = true;
						oSound.SetActive (false);
				} else {
						audioSource.mute = false;
						oSound.SetActive (true);
				}

				//change character
				// Font sizes follow screen height, so a 1920 px tall screen gets 1920 / 26 = 73
				// for labels and 1920 / 15 = 128 for the headings.
				GameObject.Find ("BestScoreLabel").GetComponent<Text> ().fontSize = Screen.height / 26;
				GameObject.Find ("ScoreLabel").GetComponent<Text> ().fontSize = Screen.height / 26;
				
				GameObject.Find ("BestHitsLabelChangeCharacter").GetComponent<Text> ().fontSize = Screen.height / 26;
				GameObject.Find ("BestScoreLabelChangeCharacter").GetComponent<Text> ().fontSize = Screen.height / 26;
				GameObject.Find ("HitsLabelChangeCharacter").GetComponent<Text> ().fontSize = Screen.height / 26;
				GameObject.Find ("ScoreLabelChangeCharacter").GetComponent<Text> ().fontSize = Screen.height / 26;
				GameObject.Find ("YouNeed").GetComponent<Text> ().fontSize = Screen.height / 15;
				GameObject.Find ("Unlocked").GetComponent<Text> ().fontSize = Screen.height / 15;
				GameObject.Find ("OR").GetComponent<Text> ().fontSize = Screen.height / 26;


				youNeed = GameObject.FindGameObjectsWithTag ("youNeed");

		//menu			
				gameOver = GameObject.FindGameObjectsWithTag ("menu"); 
				// Menu and character-select objects start hidden; gameOverFunction later re-shows
				// the menu ones from this same array.
				for (int i=0; i<gameOver.Length; i++) {
						gameOver [i].SetActive (false);
				}


				changeCharacter = GameObject.FindGameObjectsWithTag ("selectCharacter"); 
				for (int i=0; i<changeCharacter.Length; i++) {
						changeCharacter [i].SetActive (false);
				}

				// Sorting by name makes each index line up with its row in charactersCase and with
				// the saved iCharacter.
				oCharacters = GameObject.FindGameObjectsWithTag ("character").OrderBy (go => go.name).ToArray (); 
		
				for (int i=0; i<oCharacters.Length; i++) {
						oCharacters [i].SetActive (false);
				}
				if (PlayerPrefs.HasKey ("iCharacter")) {

						iCharacter = PlayerPrefs.GetInt ("iCharacter");
						UnityEngine.Debug.Log ("sprawdzamy character");
						// An out-of-range saved index falls back to 0. So does a locked character,
						// which is dropped only when both the record and hits are below its row;
						// e.g. index 2 with a record of 100 and 500 hits is kept.
						if (iCharacter >= oCharacters.Length || iCharacter < 0) {
								iCharacter = 0;
						} else if (charactersCase [iCharacter, 0] > recordScore && charactersCase [iCharacter, 1] > hits) {
								UnityEngine.Debug.Log (iCharacter); 
								iCharacter = 0;
						}
				} else {
						UnityEngine.Debug.Log ("Niema");
						iCharacter = 0;
				}
		
				// Only this character is active; Left, Right, Update and gameOverFunction all find
				// it through activeInHierarchy.
				oCharacters [iCharacter].SetActive (true);

				oProgressbar = GameObject.Find ("Progressbar"); 

				oTitle = GameObject.Find ("title2");
				
				oButtons = GameObject.FindGameObjectsWithTag ("buttons"); 
				oShare = GameObject.Find ("Share"); 
				oPlay = GameObject.Find ("Play"); 
				oPlayLong = GameObject.Find ("PlayLong"); 
				oPause = GameObject.Find ("pauseNapis"); 
				oPause.SetActive (false);
				if (!titleScreen) {					
			
						// Every fifth load preloads an interstitial for showAds to display at game
						// over. Every twentieth load uses the unit without video, so load 20 gets
						// that unit and load 15 gets the video one.
						if (gameStartInit % 5 == 0) {
								if (gameStartInit % 20 == 0) {
										SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID_WITHOUT_VIDEO);
										SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd ();
										SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();	
								} else {
										SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);
										SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd ();
										SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();
								}
				
								UnityEngine.Debug.Log ("Show Ads!!!");			
						}
					

						if (oTitle != null) {
								oTitle.SetActive (false);
						}
						if (oPlayLong != null) {
								oPlayLong.SetActive (false);
						}
						for (int i=0; i<oButtons.Length; i++) {
								oButtons [i].SetActive (false);
						}
		
						// The live score label is sized at a twentieth of the screen height, e.g.
						// 96 on a 1920 px tall screen.
						scoreText = GameObject.Find ("Score").GetComponent<Text> ();
						scoreText.fontSize = Screen.height / 20;
						gameOn = true;
		
				} else {
						// The title screen path runs once per launch, so it sets titleScreen false:
						// it connects Play Games, creates the banner and hides everything used in
						// play.
						titleScreen = false;
						SA_Singleton<GooglePlayConnection>.instance.connect ();	
						SA_Singleton<AndroidAdMobController>.instance.Init (MY_BANNERS_AD_UNIT_ID);
						banner1 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner (TextAnchor.UpperCenter, GADBannerSize.BANNER);
						banner1.Show ();
						if (oShare != null) {
								oShare.SetActive (false);
						}
						if (oPlay != null) {
								oPlay.SetActive (false);
						}
						// Gets the current Android activity from the player class and passes it to
						// a static track call on a Java tracking class.
						AndroidJavaObject currentActivity = null; 
						using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
							currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
						}
						using (AndroidJavaClass track = new AndroidJavaClass("com.appnext.appnextsdk.AppnextTrack")) {
							track.CallStatic("track", currentActivity);
						}

						
						// On the title screen the score, tap hints and enemies are hidden and
						// gameOn stays false, so Update ignores play input.
						oScore = GameObject.FindGameObjectsWithTag ("score");
						for (int i=0; i<oScore.Length; i++) {
								oScore [i].SetActive (false);
						}

						taps = GameObject.FindGameObjectsWithTag ("tap"); 
						for (int i=0; i<taps.Length; i++) {
								taps [i].SetActive (false);
						}


						gameOn = false;
						oEnemys = GameObject.FindGameObjectsWithTag ("enemy"); 

						for (int i=0; i<oEnemys.Length; i++) {
								oEnemys [i].SetActive (false);
						}
				}
		}

		/// <summary>
		/// Each frame reapplies the sound setting and feeds the active character's animator the
		/// record and hits. While gameOn is set and the game is not paused, it runs the timer and
		/// turns input into Left or Right; when paused, it only shows the pause label.
		/// </summary>
		void Update ()
		{	
		//Sound
		if(sound==0){
						audioSource.mute=true;
						oSound.SetActive(false);
				}else{
						audioSource.mute=false;
						oSound.SetActive(true);
				
				}
		//charselect
		for (int i=0; i<oCharacters.Length; i++) {
						if (oCharacters [i].activeInHierarchy) {
								_anim = oCharacters [i].GetComponent<Animator>();
				_anim.SetInteger("score",recordScore );
				_anim.SetInteger("hits",hits );

						}
				}
				if (gameOn) {
						
		if (!bPause) {
			if(oPause != null)
			{oPause.SetActive(false); }
			// The timer starts with the first hit, and the bar fill is timeLeft / 5, e.g. 1.2 s
			// left gives 0.24.
			if (startTimer) {
				timeLeft-= Time.deltaTime;
				GameObject container = GameObject.Find("progressbarBackground");
				progressBar bar = container.GetComponent<progressBar>();
				bar.imageBackround.fillAmount = timeLeft / 5f;
			}
			// gameOverFunction clears gameOn, so this fires only once per round.
			if (timeLeft < 0) {
				gameOverFunction();
			}
			foreach (Touch touch in Input.touches)
			{ 
				
				if (gameOn && touch.phase == TouchPhase.Began)
				{ 

						// Only touches that begin in the lower three quarters count, e.g. below y
						// 1440 on a 1920 px screen, because touch y grows upward from the bottom.
						// The left half calls Left and the right half calls Right, and a touch
						// exactly on the middle column calls neither.
						if (touch.position.x < Screen.width/2) {
							if(touch.position.y < Screen.height-Screen.height/4)
							{
								Left();
							}
						}
					
						if (touch.position.x > Screen.width/2) {
							if(touch.position.y < Screen.height-Screen.height/4)
							{
								Right();
							}
						}
				}
			}
		
			// Arrow keys give the same two moves as touches.
			if(gameOn && Input.GetKeyDown("left"))
			{
				Left ();
			}
			if(gameOn && Input.GetKeyDown("right"))
			{
				Right ();
			}
		

			}
				else
				{
					if(oPause != null)
					{
						oPause.SetActive(true);
					}
				}
		}
				// The attack state is named after the active character plus " atakuje". Once the
				// animator is in that state the atack flag is cleared, so the flag set by
				// checkEnemy is used up.
				for (int i=0; i<oCharacters.Length; i++) {
						if (oCharacters [i].activeInHierarchy) {
								sCharacter = oCharacters [i].name; 
				
						} 
				}
				string sAttackState=sCharacter+" atakuje";//name of character - second animation
		
				if (_anim.GetCurrentAnimatorStateInfo (0).IsName (sAttackState)) {
						_anim.SetBool("atack", false);
				}

		}

		/// <summary>
		/// Judges the tap against the enemy "Przeciwnik" + EnemyNum. A right-side player hits when
		/// the enemy's x is at least 0.199, and a left-side player when it is below -0.0489; any
		/// other case ends the game. Enemies spawn at x 0.211 or -0.166, so the player must tap the
		/// side that enemy stands on.
		/// </summary>
		void checkEnemy ()
		{
				GameObject oEnemyTmp = GameObject.Find ("Przeciwnik" + EnemyNum);
				Vector3 position = oEnemyTmp.transform.position;
		
				if (!LeftPosition) {
						UnityEngine.Debug.Log ("Prawa");
						if (position.x >= 0.199f) {
								if(sound>0){
										audioSource.PlayOneShot(AtackSound, 1F);
								}
								// Turning the collider off marks this enemy as hit; moveEnemys
								// respawns enemies without a collider at the bottom.
								oEnemyTmp.GetComponent<Collider2D>().enabled = false;
								moveEnemys ();
								UpdateScore ();
								
								// Score was already incremented by UpdateScore. Each hit adds less
								// time as the score grows, from 0.3 s at 10 or below to 0.2 s
								// above 250, e.g. a score of 45 adds 0.27 s.
								if (score > 250) {
										timeLeft = timeLeft + 0.2f; 
								} else if (score > 200) {
										timeLeft = timeLeft + 0.21f; 
								} else if (score > 180) {
										timeLeft = timeLeft + 0.22f; 
								} else if (score > 150) {
										timeLeft = timeLeft + 0.23f; 
								} else if (score > 100) {
										timeLeft = timeLeft + 0.24f; 
								} else if (score > 80) {
										timeLeft = timeLeft + 0.25f; 
								} else if (score > 60) {
										timeLeft = timeLeft + 0.26f; 
								} else if (score > 40) {
										timeLeft = timeLeft + 0.27f; 
								} else if (score > 20) {
										timeLeft = timeLeft + 0.28f; 
								} else if (score > 10) {
										timeLeft = timeLeft + 0.29f;
								} else {
										timeLeft = timeLeft + 0.3f; 
								}
						} else {
								gameOverFunction();
						}
						
				} else {
						// The left side uses the same sound, scoring and time bonus as the right.
						UnityEngine.Debug.Log ("Lewa");
						if (position.x < -0.0489f) {
								if(sound>0){
										audioSource.PlayOneShot(AtackSound, 1F);

								}
								oEnemyTmp.GetComponent<Collider2D>().enabled = false;
								moveEnemys ();
								UpdateScore ();
							
								if (score > 250) {
										timeLeft = timeLeft + 0.2f; 
								} else if (score > 200) {
										timeLeft = timeLeft + 0.21f; 
								} else if (score > 180) {
										timeLeft = timeLeft + 0.22f; 
								} else if (score > 150) {
										timeLeft = timeLeft + 0.23f; 
								} else if (score > 100) {
										timeLeft = timeLeft + 0.24f; 
								} else if (score > 80) {
										timeLeft = timeLeft + 0.25f; 
								} else if (score > 60) {
										timeLeft = timeLeft + 0.26f; 
								} else if (score > 40) {
										timeLeft = timeLeft + 0.27f; 
								} else if (score > 20) {
										timeLeft = timeLeft + 0.28f; 
								} else if (score > 10) {
										timeLeft = timeLeft + 0.29f;
								} else {
										timeLeft = timeLeft + 0.3f; 
								}
						} else {
								gameOverFunction();
						}
				}
		
				// The cap keeps the bar fill at most 1.
				if (timeLeft > 5) {
						timeLeft=5f;
				}

				// Moves on to the next enemy, wrapping from 5 back to 1, then sets the attack
				// animation flag.
				if (EnemyNum>=5) {
						EnemyNum=1;
				} else {
						EnemyNum=EnemyNum+1;
				}

				_anim.SetBool("atack", true);
	
		}
		
		/// <summary>
		/// Ends the round by playing the game-over sound, disabling the character's collider and
		/// saving and submitting a new record. It then shows the menu with score and best, hides
		/// the play objects and clears gameOn so Update stops taking input. When Play Games is
		/// connected, it also checks achievements and submits the saved hit total.
		/// </summary>
		void gameOverFunction ()
		{
		//If record is higher than actual score, save this record on preferences
				if (audioSource.isPlaying) {

						audioSource.Stop ();
						if(sound>0){
								audioSource.PlayOneShot (GameOverSound, 0.30F);
						}		
				}
				for (int i=0; i<oCharacters.Length; i++) {
						if (oCharacters [i].activeInHierarchy) {
								oCharacters [i].GetComponent<Collider2D>().enabled = false;
						}
				}
				// Only a score above the saved record is stored and sent to the score leaderboard.
				if (recordScore < score) {
						recordScore=score;
						PlayerPrefs.SetInt ("recordScore", recordScore);
						if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
								SA_Singleton<GooglePlayManager>.instance.SubmitScoreById ("LEADERBOARD_ID_SCORE", recordScore);	
						}
				}
 
				for (int i=0; i<gameOver.Length; i++) {
						gameOver [i].SetActive (true);
				}
				
				UnityEngine.Debug.Log ("Game Over");

				gameOverscoreText = GameObject.Find ("ScoreMenu").GetComponent<Text> ();
				gameOverscoreText.fontSize = Screen.height / 20;
				gameOverscoreText.text = "" + score;

				gameOverRecordText = GameObject.Find ("BestScore").GetComponent<Text> ();
				gameOverRecordText.fontSize = Screen.height / 20;
				gameOverRecordText.text = "" + recordScore;

				//menu
				GameObject oScoreText = GameObject.Find ("Score"); 
				if (oScoreText != null) {
						oScoreText.SetActive (false);
				}
		


				oProgressbar.SetActive (false);
		
				gameOn = false;
						
				oEnemys = GameObject.FindGameObjectsWithTag ("enemy"); 
				
				for (int i=0; i<oEnemys.Length; i++) {
						oEnemys [i].SetActive (false);
				}
				// UpdateScore saves hits on every hit, so this reads the lifetime total rather
				// than this round's score.
				hitsTmp = PlayerPrefs.GetInt ("hits");
				UnityEngine.Debug.Log ("hitsTmp " + hitsTmp);
				UnityEngine.Debug.Log ("gamestartinit - " + gameStartInit);
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {	
						unlockAchivment ();
				}
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
						SA_Singleton<GooglePlayManager>.instance.SubmitScoreById ("LEADERBOARD_ID_HITS", hitsTmp);	
				}
		}


		/// <summary>
		/// Walks rows 1 to 7 of charactersCase (GetLength(0) is 8, while the logged Length counts
		/// all 16 elements). It unlocks each row's achievement whose score or hits threshold is
		/// met, on every game over; e.g. a record of 160 with 500 hits unlocks rows 1 and 2 but not
		/// row 3, which needs 300 or 900.
		/// </summary>
		void unlockAchivment ()
		{
				UnityEngine.Debug.Log ("charactersCase.Length :" + charactersCase.Length);
		
				for (int i = 1; i < charactersCase.GetLength (0); i++) {
						UnityEngine.Debug.Log ("charcterNumerTmp" + i);
		
						if (charactersCase [i, 0] <= recordScore || charactersCase [i, 1] <=hits) {
								UnityEngine.Debug.Log ("kod googe - " + charactersCaseGoogleIds [i]);
								if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
										SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById (charactersCaseGoogleIds [i]);
								}
						}

				}
		}

		/// <summary>
		/// Static so GameOver can call it. It shows the interstitial only on the same loads, every
		/// fifth, on which Start loaded one.
		/// </summary>
		public static void showAds ()
		{
				if (gameStartInit % 5 == 0) {
						SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();
				}
		}
		//Next Game function
		void Newgame ()				
		{
						// Reloading the scene reruns Start, while static fields such as
						// gameStartInit, titleScreen and sound keep their values.
						Application.LoadLevel (Application.loadedLevel);
		}
		
		/// <summary>
		/// Moves every enemy up one row: y at or above -0.25 goes to the top row -0.0104, -0.4899
		/// goes to -0.2498, and the bottom band near -0.745 goes to -0.4899. The loop starts after
		/// EnemyNum and wraps, so the enemy just hit comes last; e.g. EnemyNum 3 visits 4, 5, 1, 2,
		/// 3. A hit enemy, whose collider is off, returns to the bottom row at a random left or
		/// right x only if no enemy still sits there.
		/// </summary>
		void moveEnemys ()
		{
				for (int j=EnemyNum+1; j<(5+EnemyNum+1); j++) {
						int iEnemy=j;
						if (j > 5) {
								iEnemy=iEnemy-5;
						}
						GameObject oEnemyTmp = GameObject.Find ("Przeciwnik" + iEnemy);
			
						Vector3 position = oEnemyTmp.transform.position;
			
						if (position.y >= -0.25f) {
								Vector3 newPosition = oEnemyTmp.transform.position;
								newPosition.y = -0.0104f;
								oEnemyTmp.transform.position = newPosition;
				
						} 
						// Each test reads the position taken before any move, so an enemy rises at
						// most one row per call. This exact match relies on the value written by
						// the bottom-row step.
						if (position.y == -0.4899f) {
								Vector3 newPosition = oEnemyTmp.transform.position;
								newPosition.y = -0.2498f;
								oEnemyTmp.transform.position = newPosition;

						}
						if (position.y < -0.74f &&  position.y > -0.75f) {
								Vector3 newPosition = oEnemyTmp.transform.position;
								newPosition.y = -0.4899f;
								oEnemyTmp.transform.position = newPosition;
						}
			
			
						if (!oEnemyTmp.GetComponent<Collider2D>().enabled) {
								if (CheckIfLastPositionIsEmpty ()) {
										Vector3 newPosition = oEnemyTmp.transform.position;
										newPosition.y = -0.745f;
										if (UnityEngine.Random.Range (1, 3) == 2) {
												newPosition.x = -0.166f;
										} else {
												newPosition.x = 0.211f;
										}
									
										oEnemyTmp.GetComponent<Collider2D>().enabled = true;
										oEnemyTmp.transform.position = newPosition;
				
								}
						}
			
		
				}
	
	
		}



		/// <summary>
		/// If the character was on the right, moves it to the left spot (x -0.0489, unrotated).
		/// Then hides the tap hints and judges the tap with checkEnemy.
		/// </summary>
		void Left ()
		{
				if (LeftPosition==false) {
		
						for (int i=0; i<oCharacters.Length; i++) {
								if (oCharacters [i].activeInHierarchy) {
										Vector3 position = oCharacters [i].transform.position;
										position.x = -0.0489f;
										oCharacters [i].transform.position = position;
										oCharacters [i].transform.rotation = Quaternion.Euler (0, 0, 0);
				
								}
						}
						LeftPosition = true;
				}
				taps = GameObject.FindGameObjectsWithTag ("tap"); 
				
				for (int i=0; i<taps.Length; i++) {
						taps [i].SetActive (false);
				}
				checkEnemy ();
		}
		
		/// <summary>
		/// Mirror of Left: x 0.0541 with a 180 degree turn about y so the character faces the other
		/// way.
		/// </summary>
		void Right ()
		{
				if (LeftPosition == true) {
						for (int i=0; i<oCharacters.Length; i++) {
								if (oCharacters [i].activeInHierarchy) {
										Vector3 position = oCharacters [i].transform.position;
										position.x = 0.0541f;
										UnityEngine.Debug.Log (position);
										oCharacters [i].transform.position = position;
										oCharacters [i].transform.rotation = Quaternion.Euler (0, 180, 0);
				
								}
						}
			
						LeftPosition = false;
				}
				taps = GameObject.FindGameObjectsWithTag ("tap"); 

				for (int i=0; i<taps.Length; i++) {
						taps [i].SetActive (false);
				}
				checkEnemy ();
		
		}
		
		/// <summary>
		/// Saves hits on every point so the lifetime total persists, and starts the round timer on
		/// the first hit.
		/// </summary>
		void UpdateScore ()
		{
				score++;
				scoreText.text = "" + score;
				hits++;
				PlayerPrefs.SetInt("hits",hits);
				startTimer=true;
		}

		/// <summary>
		/// Returns false if any of the five enemies has y inside the bottom band between -0.75 and
		/// -0.74, the row where moveEnemys respawns them.
		/// </summary>
		bool CheckIfLastPositionIsEmpty ()
		{
				bool bIsEmpty = true;

				for (int i=1; i<6; i++) {
						GameObject oEnemyTmp = GameObject.Find ("Przeciwnik" + i);
			
						Vector3 position = oEnemyTmp.transform.position;
			
						if (position.y < -0.74f &&  position.y > -0.75f) {
								bIsEmpty=false;
						}
		
				}
				return bIsEmpty;
		
		}
		IEnumerator WaitThenDoPunch (float time)
		{
		
				yield return new WaitForSeconds (time);
		}

		/// <summary>
		/// Zeroes the saved record, hits and chosen character and resets Play Games achievements;
		/// values already in memory stay until the next Start reads them.
		/// </summary>
		void resetGame(){
				PlayerPrefs.SetInt("recordScore",0);

						PlayerPrefs.SetInt("hits",0);
						PlayerPrefs.SetInt("iCharacter",0);
						SA_Singleton<GooglePlayManager>.instance.ResetAllAchievements();
			}

}
