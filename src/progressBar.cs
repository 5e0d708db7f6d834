using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The timer bar: GameController sets the fill of the Image on this object each frame.
/// </summary>
public class progressBar : MonoBehaviour {
	public Image imageBackround;
	void Start () {
		imageBackround = GetComponent<Image> ();
	}
}
