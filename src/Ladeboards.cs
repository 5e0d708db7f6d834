/*
 * Opens the Play Games leaderboard UI when the object named Podium is clicked or touched,
 * connecting first if not yet connected.
 */
using UnityEngine;

public class Ladeboards : MonoBehaviour {

		void Start () {
    
		}
	
		void Update () {
				// Mouse clicks use a zero-length 2D raycast at the world point, so only 2D
				// colliders can match.
				if(Input.GetMouseButtonDown(0))
				{
					
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					RaycastHit2D hit = Physics2D.Raycast (worldPoint, Vector2.zero);
						if (hit && hit.collider && hit.collider.name == "Podium") {
								if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
									SA_Singleton<GooglePlayConnection>.instance.connect();
								}
								SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
						}
				
				
				
				}
				
				// Touches use a 3D physics ray up to 1000 units long, so only 3D colliders can
				// match here.
				foreach(Touch touch in Input.touches) 
				{ 
						if (touch.phase == TouchPhase.Began) 
						{ 
								Ray ray  = Camera.main.ScreenPointToRay(touch.position);
								RaycastHit hit;
								if (Physics.Raycast(ray, out hit, 1000))
								{
										if(hit.collider.name=="Podium")
										{
												if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
													SA_Singleton<GooglePlayConnection>.instance.connect();
												}
												SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();

										}

								}
						}
				}
		}
}
