/*
 * Tracks the score and, in mode 1, a 20-second countdown kept in hundredths. On game over it saves
 * the best score, picks the ending title and rank, sets AllSpeed to 0 and plays the flash before
 * showing the ending view. The static nowScore is raised by Lovers and read by GameControl and
 * Ending_Button, and type carries the rank to Ending_Button.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	
	public static Player Instance;
	
	/// <summary>
	/// Holds the rank 1..7 set by SetTitle; GameStart clears it to 0.
	/// </summary>
	public int type;
	
	public static int nowScore;
	private int bestScore;
	
	public tk2dTextMesh nowscore;
	
	public tk2dTextMesh Ending_score;
	
	public tk2dTextMesh gameTime;
	public Transform TimeOver;
	
	public Transform Ending_View;
	public Transform Title_View;
	public tk2dSprite BG;
	public tk2dSprite Title_sprite;
	
	public AudioClip Laugh;
	
	/// <summary>
	/// allGameTime is the time left in hundredths (2000 = 20 s). timeRemainder carries the
	/// fractional hundredths from one frame to the next.
	/// </summary>
	private int allGameTime;
	private float timeRemainder;

	private int gameTypeIndex;
	
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += gameOver;
	}
	
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= gameOver;
	}
	
	
	private void GameStart(){
		type = 0;
	}
	
	private void gameOver(){
		HighScore(nowScore);
		GameControl.Instance.gameState = GameState.Ending;
		SetTitle();
		GameControl.AllSpeed = 0;
		StartCoroutine("ToEnding");
	}
	
	void HighScore(int score){
		// The best score is stored under "first" and written only when it is beaten.
		bestScore = SSWPrefs.GetInt("first",0);
		if(score > bestScore){
			bestScore = score;
			SSWPrefs.SetInt("first",bestScore);
		}
	}

	void Awake(){
		Instance = this;
		nowScore = 0;
		// GameControl.Instance must already be set here, so GameControl's Awake has to run before
		// this one.
		gameTypeIndex = GameControl.Instance.gameType;

		if(gameTypeIndex == 1){
			gameTime.gameObject.SetActive(true);
			gameTime.text = "20'00\"";
		}else if(gameTypeIndex == 2){
			gameTime.gameObject.SetActive(false);
		}
		allGameTime = 2000;
		TimeOver.gameObject.SetActive(false);
		Time.timeScale = 1;

	}
	
	void Update () {
		nowscore.text = nowScore + string.Empty;
		if(GameControl.Instance.gameState == GameState.Runing && gameTypeIndex == 1){
			// At 60 fps each frame adds about 1.667. The first frame takes 1 and keeps 0.667; the
			// next has 2.333 and takes 2, so truncation loses no time.
			timeRemainder += Time.deltaTime*100;
			int elapsed = (int)timeRemainder;
			timeRemainder -= elapsed;
			allGameTime = System.Math.Max(allGameTime-elapsed,0);
			int seconds = allGameTime/100;
			int hundredths = allGameTime%100;
			
			// For example, 1507 hundredths shows as 15'07".
			gameTime.text = seconds+"'"+hundredths.ToString("00")+"\"";
			// allGameTime stops at zero, and this stays true every frame until the game state
			// leaves Runing.
			if(allGameTime <= 0){
				TimeOver.gameObject.SetActive(true);
				GameEventManager.TriggerGameOver();
			}
		}
	}

	IEnumerator ToEnding(){
		// Flashes BG black and white twice (0.4 s), then waits 0.5 s before the laugh and the
		// ending view.
		for(int i = 0 ; i < 2 ; i ++){
			BG.color = new Color(0,0,0);
			yield return new WaitForSeconds(0.1f);
			BG.color = new Color(1,1,1);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		EffectMusicController.Instance.Play(Laugh);
		Ending_View.position = new Vector3(0,0,0);
		Title_View.position = new Vector3(0,Title_View.position.y,0);
		
		Ending_score.text = nowScore + string.Empty;
	}

	void SetTitle(){
		if(gameTypeIndex == 1){
			// The sprite name matches the stored type. Scores above 142, 123, 85, 65 and 35 give
			// 7, 6, 4, 3 and 5 in turn, so 70 gives 3 and 40 gives 5. A score of 35 or less picks
			// 1 or 2 at random.
			if(nowScore > 142){
				Title_sprite.SetSprite("7");
				type = 7;
			}else if(nowScore > 123){
				Title_sprite.SetSprite("6");
				type = 6;
			}else if(nowScore > 85){
				Title_sprite.SetSprite("4");
				type = 4;
			}else if(nowScore > 65){
				Title_sprite.SetSprite("3");
				type = 3;
			}else if(nowScore > 35){
				Title_sprite.SetSprite("5");
				type = 5;
			}else{
				int index = Random.Range(0,2);
				if(index == 0){
					Title_sprite.SetSprite("1");
					type = 1;
				}else{
					Title_sprite.SetSprite("2");
					type = 2;
				}
			}
		}else if(gameTypeIndex == 2){
			// Endless mode uses the cutoffs 212, 173, 123, 86 and 55 with the same mapping.
			if(nowScore > 212){
				Title_sprite.SetSprite("7");
				type = 7;
			}else if(nowScore > 173){
				Title_sprite.SetSprite("6");
				type = 6;
			}else if(nowScore > 123){
				Title_sprite.SetSprite("4");
				type = 4;
			}else if(nowScore > 86){
				Title_sprite.SetSprite("3");
				type = 3;
			}else if(nowScore > 55){
				Title_sprite.SetSprite("5");
				type = 5;
			}else{
				int index = Random.Range(0,2);
				if(index == 0){
					Title_sprite.SetSprite("1");
					type = 1;
				}else{
					Title_sprite.SetSprite("2");
					type = 2;
				}
			}
		}
	}

}
