/*
 * Runs the ending screen's buttons. BackToTitle starts a one-time transition that fades to black
 * and loads scene 0. ShareButton builds a share message from the game mode, Player.nowScore and
 * the rank that Player.SetTitle stored at game over.
 */
using UnityEngine;
using System.Collections;

public class Ending_Button : MonoBehaviour {
	public tk2dSprite View;
	public tk2dSprite button;
	public Transform tryagain;
	
	private bool canDown;
	void Awake(){
		canDown = true;
	}

	void Update(){
	}

	void RankButton(){
		Debug.Log("Rank");
	}

	public void BackToTitle(){
		// canDown is never set back to true in this class, so only the first call starts the
		// transition and later calls do nothing.
		if(canDown){
			StartCoroutine("ChangeView",0);
			canDown = false;
		}
	}

	public void ShareButton(){
		int type = GameControl.Instance.gameType;
		int rank = Player.Instance.type;
		
		string secondtitle = string.Empty;

		// The rank comes from Player.SetTitle and runs from 1 to 7; any other value, such as 0
		// after GameStart, leaves secondtitle empty.
		switch (rank) {
		case 1:
			secondtitle = "太少了太少了,隔壁老奶奶手一抖都比你多！";
			break;
		case 2:
			secondtitle = "太慢了太慢了,快回球里来吧！";
			break;
		case 3:
			secondtitle = "手指蛮厉害啊,不过这就是你所有的撸劲了吗？";
			break;
		case 4:
			secondtitle = "大快人心,都把情侣们吓出翔了！";
			break;
		case 5:
			secondtitle = "不错,你高超的手技可以去蓝翔开挖掘机了！";
			break;
		case 6:
			secondtitle = "太牛了！太牛了！都可以开挖掘机去新东方学炒菜了！";
			break;
		case 7:
			secondtitle = "能用挖掘机炒菜的就是你了,太吊了！";
			break;
		default:
			break;
		}

		// Only modes 1 and 2 build a share; any other gameType sends nothing.
		if(type == 1){
			EasySDK.CallShare("我20秒摁死了"+Player.nowScore+"对可恶的情侣,"+secondtitle+"哈哈！没有人比我更厉害~~","摁死情侣:我20秒摁死了"+Player.nowScore+"对可恶的情侣,"+secondtitle);
		}else if(type == 2){
			EasySDK.CallShare("我在无尽模式中摁死了"+Player.nowScore+"对可恶的情侣,"+secondtitle,"摁死情侣:我在无尽模式中摁死了"+Player.nowScore+"对可恶的情侣,"+secondtitle);
		}
	}

	IEnumerator ChangeView(int level){
		button.gameObject.SetActive(true);
		button.transform.parent = tryagain;
		button.transform.localPosition = new Vector3(30,-1.5f,0);
		iTween.ScaleFrom(button.gameObject,iTween.Hash("scale",new Vector3(10,10,1),"time",0.6f,"easetype","linear"));
		yield return new WaitForSeconds(0.5f);
		float i = 0;
		// Alpha rises by 0.05 every 0.05 s, so the fade takes about 20 steps, roughly one second,
		// before the scene loads.
		while(i < 1){
			View.color = new Color(0,0,0,i);
			yield return new WaitForSeconds(0.05f);
			i+=0.05f;
		}
		Application.LoadLevel(level);
	}
	
	

}
