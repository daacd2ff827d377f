/*
 * A pooled enemy that is either a single (type 1) or a couple (type 2), with a row number in which
 * only row 1 reacts to clicks. Hitting a couple scores, raises EnemyFactory's row event and starts
 * the game on the first hit; hitting a single ends the game. In endless mode an unhit couple that
 * falls below LowerCenter ends the game. Event handlers are attached only while the object is
 * enabled, so recycled instances stop reacting.
 */
using UnityEngine;
using System.Collections;

public class Lovers : MonoBehaviour {

	public AudioClip hit;
	
	public int row = 5;
	
	private int type;
	private float loverSpeed;

	private bool isDie;
	
	private Transform lowerCenter;
	private tk2dSprite lovers;

	/// <summary>
	/// Set by a scoring hit in mode 1 and cleared by EnemyFactory.Update once it has spawned the
	/// new pair.
	/// </summary>
	public static bool isCreatEnemy = false;

	void Awake(){
		lovers = GetComponent<tk2dSprite>();
		lowerCenter = GameObject.FindWithTag("LowerCenter").GetComponent<Transform>();
	}

	void OnEnable(){
		isDie = false;
		iTween.Init(gameObject);
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += gameOver;
		EnemyFactory.ReduceRow += ReduceRow;
	}
	
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= gameOver;
		EnemyFactory.ReduceRow -= ReduceRow;
	}

	private void GameStart(){
	}


	private void gameOver(){
		// Resets the row so the pooled object is ready for reuse, then recycles it one second
		// later.
		row = 5;
		StartCoroutine("WaitRecycle");
	}
	
	IEnumerator WaitRecycle(){
		yield return new WaitForSeconds(1f);
		this.Recycle();
	}

	void Update () {
		// In mode 1 the row drops below 0 after further hits have moved the pair off the bottom.
		if(row == -1  && GameControl.Instance.gameType == 1){
			this.Recycle();
		}

		if(GameControl.Instance.gameState == GameState.Runing  && GameControl.Instance.gameType == 2){
			// 110 units below LowerCenter, hit couples (isDie) and singles are recycled, while an
			// unhit couple ends the game.
			if(transform.position.y < lowerCenter.position.y-110){
				if(type == 2){
					if(isDie){
						this.Recycle();
					}else{
						GameEventManager.TriggerGameOver();
					}
				}else if(type == 1){
					this.Recycle();
				}
			}
		}

		// In mode 1 AllSpeed stays 0, since only mode 2 raises it, so this translation moves
		// nothing there.
		loverSpeed =  GameControl.AllSpeed;
		transform.Translate(Vector3.down * Time.deltaTime * loverSpeed);
	}


	private void ReduceRow(){
			row -=1;
			if(GameControl.Instance.gameType == 1){
				Vector3 destination = new Vector3(transform.position.x,-400 + row*200,0);
				iTween.MoveTo(gameObject,destination,0.1f);
			}
	}
	
	private void OnMouseDown(){
		int gametype = GameControl.Instance.gameType;
			if(row == 1){
				EffectMusicController.Instance.Play(hit);
				if(type == 2){
					Player.nowScore ++;
					lovers.SetSprite("1");
					// 20 seconds game
					if(gametype == 1){
						isCreatEnemy = true;
					}
					// WU JING game
					else if(gametype == 2){
						isDie = true;
					}
					EnemyFactory.TriggerMouseEvent();
					// The first scoring hit while the state is Ending switches to Runing and
					// raises GameStart, which starts Player's timer and, in mode 2, EnemyFactory's
					// spawner.
					if(GameControl.Instance.gameState == GameState.Ending){
						GameControl.Instance.gameState = GameState.Runing;
						GameEventManager.TriggerGameStart();
					}
				}else if(type == 1){
					lovers.SetSprite("2");
					GameEventManager.TriggerGameOver();
				}
			}
	}
	public void ChangeLoversSprite(int typeIndex){
		// The index falls in 0..3, picking one of four sprite variants for either type.
		int index = Random.Range(0,4);
		type = typeIndex;
		if(type == 1){
			lovers.SetSprite("single_"+index);
		}else if(type == 2){
			lovers.SetSprite("lovers_"+index);
		}
	}
	
}
