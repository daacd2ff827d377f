/*
 * Spawns pairs of pooled Lovers in two columns chosen from CreatEnemtPosition: one drawn as a
 * single (type 1) and one as a couple (type 2). Awake builds the pool and lays out the opening
 * rows. In mode 1, Update adds a pair at row 5 each time a hit sets Lovers.isCreatEnemy. In mode
 * 2, GameStart sets the speed and runs CreateEnemy2, which adds a row each time the field falls
 * one row height. Game over stops that loop, and TriggerMouseEvent raises ReduceRow for every
 * enabled Lovers.
 */
using UnityEngine;
using System.Collections;

public class EnemyFactory : MonoBehaviour {
	
	public Transform[] CreatEnemtPosition;
	
	public Lovers lEnemy;
	public static EnemyFactory Instance;
	
	public float startSpeed = 350;
	
	/// <summary>
	/// Holds the two column indices that SpawnPosition picks for the next pair.
	/// </summary>
	private int index1 = 5 , index2 = 5;
	
	public delegate void MouseEvent();
	
	public static event MouseEvent ReduceRow;
	
	void Awake(){
		Instance = this;
		iTween.Init(gameObject);
		lEnemy.CreatePool();
		StartScene();
	}
	
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += gameOver;
	}
	
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= gameOver;
	}
	
	/// <summary>
	/// Setting AllSpeed here makes every Lovers start moving down, because each one translates by
	/// AllSpeed every frame.
	/// </summary>
	private void GameStart(){
		// WU JIN GAME
		if(GameControl.Instance.gameType == 2)
		{
			// WU JIN GAME
			GameControl.AllSpeed = startSpeed;
			StartCoroutine("CreateEnemy2");
		}
	}
	
	private void gameOver(){
		// Ends the endless while loop in CreateEnemy2.
		StopAllCoroutines();
	}
	
	void Update(){
		
		if(GameControl.Instance.gameType == 1){
			// 20 seconds game	
			if(Lovers.isCreatEnemy){
				SpawnEnemy(1,5);
				// Clearing the flag keeps it to one new pair per scoring hit.
				Lovers.isCreatEnemy = false;
			}
		}
	}
	
	
	
	/// <summary>
	/// Type 1 snaps the pair to y 600, which is row 5 under the y = -400 + row*200 layout. Type 2
	/// leaves the pair at the spawn point to fall at AllSpeed.
	/// </summary>
	private void SpawnEnemy(int type , int rowIndex){
		SpawnPosition();
		Lovers l1 = lEnemy.Spawn(CreatEnemtPosition[index1].position);
		Lovers l2 = lEnemy.Spawn(CreatEnemtPosition[index2].position);
		l1.row = rowIndex;
		l1.ChangeLoversSprite(1);
		l2.row = rowIndex;
		l2.ChangeLoversSprite(2);
		if(type == 1){
			iTween.MoveTo(l1.gameObject,iTween.Hash("position",new Vector3(l1.transform.position.x,600,0),"easetype","linear","time",0.1f));
			iTween.MoveTo(l2.gameObject,iTween.Hash("position",new Vector3(l2.transform.position.x,600,0),"easetype","linear","time",0.1f));
			
		}else if(type == 2){
		}
	}
	
	private void StartScene(){
		// Rows 1 to 5 land at y = -400 + i*200, so row 1 is at -200 and row 5 at 600. Rows 1 and 2
		// get only a couple; rows 3 to 5 get a single and a couple.
		for (int i = 1; i < 6; i++) {
			SpawnPosition();
			if(i > 2){
				Lovers l1 = lEnemy.Spawn(CreatEnemtPosition[index1].position);
				l1.row = i;
				l1.ChangeLoversSprite(1);
				Vector3 destination1 = new Vector3(CreatEnemtPosition[index1].position.x,-400 + (i*200),0);
				iTween.MoveTo(l1.gameObject,iTween.Hash("position",destination1,"easetype","linear","time",0.1f));
			}
			Lovers l2 = lEnemy.Spawn(CreatEnemtPosition[index2].position);
			l2.row = i;
			l2.ChangeLoversSprite(2);
			Vector3 destination2 = new Vector3(CreatEnemtPosition[index2].position.x,-400 + (i*200) , 0);
			iTween.MoveTo(l2.gameObject,iTween.Hash("position",destination2,"easetype","linear","time",0.1f));
		}
		
	}
	
	/// <summary>
	/// Random.Range with ints excludes the maximum, so both indices fall in 0..3, and
	/// CreatEnemtPosition needs at least four entries.
	/// </summary>
	private void SpawnPosition(){
		index1 = Random.Range(0,4);
		index2 = Random.Range(0,4);
		// Equal or adjacent columns are moved apart. For example, index1 1 with index2 2 gives
		// index2 3, and index1 3 with index2 3 gives index2 1.
		if(index1+1 == index2 || index1-1 == index2 || index1 == index2){
			if(index1 == 0){
				if(index2 > 1){
					index2 = 2;
				}else{
					index2 = 3;
				}
			}else if(index1 == 1){
				index2 = 3;
			}else if(index1 == 2){
				index2 = 0;
			}else if(index2 < 1){
				index2 = 0;
			}else{
				index2 = 1;
			}
		}
	}
	
	/// <summary>
	/// Does the same row shift as Lovers.ReduceRow, but for every object tagged Enemy. In mode 2
	/// only the row number changes and no tween runs.
	/// </summary>
	public void MoveByClick(){
		GameObject[] AllEnemy = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject item in AllEnemy){
			item.GetComponent<Lovers>().row -=1;
			Vector3 destination = new Vector3(item.transform.position.x,-400 + item.GetComponent<Lovers>().row*200,0);
			if(GameControl.Instance.gameType == 1){
				iTween.MoveTo(item,iTween.Hash("position",destination,"easetype","linear","time",0.1f));
			}
		}
	}
	
	private IEnumerator CreateEnemy2(){
		while(true)
		{
			// The new pair goes one row above the highest row still present.
			int maxRow = 0;
			GameObject[] allEnemy = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject item in allEnemy){
				int rowIndex =  item.GetComponent<Lovers>().row;
				if(rowIndex > maxRow){
					maxRow = rowIndex;
				}
			}
			SpawnEnemy(2,maxRow+1);
			// This is the time to fall one 200-unit row. At the start speed of 350 it is about
			// 0.57 s, and it shrinks as AllSpeed rises.
			float waitTime = 200/GameControl.AllSpeed;
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	public static void TriggerMouseEvent(){
		// The null check skips the call when no Lovers is subscribed.
		if(ReduceRow != null){
			ReduceRow();
		}
	}
	
}
