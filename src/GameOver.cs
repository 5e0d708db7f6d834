/*
 * Finds the menu buttons when it starts. Through showButtons it shows them along with Share and
 * Play, hides PlayLong, and lets GameController.showAds display the interstitial loaded for this
 * round.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GameObject[] oButtons;
	public GameObject oShare;
	public GameObject oPlay;
	public GameObject oPlayLong;
	void Start () {
		oButtons = GameObject.FindGameObjectsWithTag ("buttons"); 
		oShare = GameObject.Find ("Share"); 
		oPlay = GameObject.Find ("Play"); 
		oPlayLong = GameObject.Find ("PlayLong");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//Show buttons after end of screen
	public void showButtons()
	{
						for (int i=0; i<oButtons.Length; i++) {
								oButtons [i].SetActive (true);
						}
						if (oShare != null) {
								oShare.SetActive (true);
						}
						if (oPlay != null) {
								oPlay.SetActive (true);
						}
						if (oPlayLong != null) {
								oPlayLong.SetActive (false);
						}
						// The ad appears only on every fifth scene load.
						GameController.showAds();
	}

}
