/*
 * A falling single figure that takes a random sprite each time it is enabled and moves down at 1.2
 * times AllSpeed. Clicking it in row 1 ends the game. On game over it resets its row and recycles
 * one second later, and a row of -1 recycles it at once.
 */
using UnityEngine;
using System.Collections;

public class Single : MonoBehaviour {

	public AudioClip hit;
	
	private tk2dSprite single;
	private float singleSpeed;
	public int singleRow = 5;
	
	void Awake(){
		single = GetComponent<tk2dSprite>();
	}
	
	void OnEnable(){
		iTween.Init(gameObject);
		ChangeSingleSprite();
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += gameOver;
	}
	
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= gameOver;
	}
	
	private void GameStart(){
	}
	
	
	private void gameOver(){
		singleRow = 5;
		StartCoroutine("WaitRecycle");
	}
	
	IEnumerator WaitRecycle(){
		yield return new WaitForSeconds(1f);
		this.Recycle();
	}

	void Update () {
		if(singleRow == -1){
			this.Recycle();
		}
		// At an AllSpeed of 350 it falls at 420 units per second.
		singleSpeed =  GameControl.AllSpeed*1.2f;
		transform.Translate(Vector3.down * Time.deltaTime * singleSpeed);
	}
	
	private void OnMouseDown(){
			if(singleRow == 1){
				single.SetSprite("2");
				EffectMusicController.Instance.Play(hit);
				GameEventManager.TriggerGameOver();
			}
	}
	
	private void ChangeSingleSprite(){
		int index = Random.Range(0,4);
		single.SetSprite("single_"+index);
	}

}
