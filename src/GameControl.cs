/*
 * Holds shared game state: gameType read from SSWPrefs (1 timed, 2 endless), gameState, and the
 * static AllSpeed that moving objects read every frame. Escape or Menu quits the app.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

	public static float AllSpeed;

	public GameState gameState = GameState.Ending;
	
	public static GameControl Instance = null;

	public int gameType = 1;

	void Awake(){
		SSWPrefs.Init("qinglv");
		gameType = SSWPrefs.GetInt("gametype",1);

		Instance = this;
		AllSpeed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (Input.GetKeyDown(KeyCode.Menu))
		{
			Application.Quit();
		}

		if(gameType == 2 && gameState == GameState.Runing){
			// Speed grows by 3.5 per point and is capped at 730. With a startSpeed of 350, the cap
			// is hit at a score of 109 (350 + 109*3.5 = 731.5).
			AllSpeed = EnemyFactory.Instance.startSpeed + Player.nowScore*3.5f;
			if(AllSpeed >= 730){
				AllSpeed = 730;
			}
		}
	}
}
