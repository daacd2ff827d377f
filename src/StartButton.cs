/*
 * Runs the title screen in two clicks. The pulsing start button shrinks away and the two mode
 * buttons grow out of its place. Picking a mode saves "gametype" as 1 or 2, which
 * GameControl.Awake reads in the next scene. A one-time transition then fades to black and loads
 * scene 1. isPressStart, isChooseType and canDown make each step happen once.
 */
using UnityEngine;
using System.Collections;

public class StartButton : MonoBehaviour {
	
	public tk2dSprite button1;
	public tk2dSprite View;
	
	private bool isPressStart;

	public tk2dUIItem Bt_start;
	public tk2dUIItem Bt_type1;
	public tk2dUIItem Bt_type2;
	
	private bool isChooseType; //20 seconds or endless.
	
	private bool canDown = true;
	void Awake(){

		button1.gameObject.SetActive(false);
		Bt_start.gameObject.SetActive(true);
		Bt_start.transform.localScale = Vector3.one;
		Bt_type1.gameObject.SetActive(false);
		Bt_type2.gameObject.SetActive(false);

		// Uses the same prefs name as GameControl.Awake, so the value saved here is the one read
		// there.
		SSWPrefs.Init("qinglv");
		
		canDown = true;
		isPressStart = false;
		isChooseType = false;
		iTween.ScaleTo(Bt_start.gameObject,iTween.Hash("scale",new Vector3(1.1f,1.1f,1),"time",0.8f,"easetype","linear","looptype","pingPong"));
	}
	
	// add to the click event
	void OnEnable(){
		Bt_start.OnClickUIItem += OnClick;
		Bt_type1.OnClickUIItem += OnClick;
		Bt_type2.OnClickUIItem += OnClick;
	}
	
	void OnDisable(){
		Bt_start.OnClickUIItem -= OnClick;
		Bt_type1.OnClickUIItem -= OnClick;
		Bt_type2.OnClickUIItem -= OnClick;
	}
	
	void OnClick(tk2dUIItem button){
		// The three checks are independent, and each click matches at most one button.
		if((button == Bt_start) && !isPressStart){
			ClickStart();
			isPressStart = true;
		}
		
		if((button == Bt_type1) && !isChooseType){
			SSWPrefs.SetInt("gametype",1);
			GetStart(Bt_type1.gameObject);
			isChooseType = true;
		}
		
		if((button == Bt_type2) && !isChooseType){
			SSWPrefs.SetInt("gametype",2);
			GetStart(Bt_type2.gameObject);
			isChooseType = true;
		}
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (Input.GetKeyDown(KeyCode.Menu))
		{
			Application.Quit();
		}
	}
	
	
	void GetStart(GameObject button){
		if(canDown){
			StartCoroutine("ButtonDown",button.transform);
			canDown = false;
		}
	}
	
	IEnumerator ButtonDown(Transform button){
		// Stops any tween still running on the chosen button so it stays still under the overlay.
		iTween.Stop(button.gameObject);
		button1.gameObject.SetActive(true);
		// With zero local offset, button1 sits on the chosen button, and ScaleFrom shrinks it from
		// 10x down to its own scale over 0.6 s.
		button1.transform.parent = button;
		button1.transform.localPosition = Vector3.zero;
		iTween.ScaleFrom(button1.gameObject,iTween.Hash("scale",new Vector3(10,10,1),"time",0.6f,"easetype","linear"));
		yield return new WaitForSeconds(0.5f);
		float i = 0;
		// Same fade as the ending screen: 0.05 alpha every 0.05 s, about one second in all.
		while(i < 1){
			View.color = new Color(0,0,0,i);
			yield return new WaitForSeconds(0.05f);
			i+=0.05f;
		}
		Application.LoadLevel(1);
	}
	
	void ClickStart(){
		StartCoroutine("ChangeStart");
	}
	
	IEnumerator ChangeStart(){
		float time = 0.5f;
		iTween.ScaleTo(Bt_start.gameObject,iTween.Hash("scale",Vector3.zero,"time",time,"easetype",iTween.EaseType.easeInBack));
		// The mode buttons start 0.2 s before the 0.5 s shrink ends, so the two animations
		// overlap.
		yield return new WaitForSeconds(time-0.2f);
		SetButton(Bt_type1.gameObject,time);
		SetButton(Bt_type2.gameObject,time);
	}
	
	void SetButton(GameObject button , float time){
		button.gameObject.SetActive(true);
		// Moving from the start button's position and scaling from zero makes both mode buttons
		// pop out of where it stood, with easeOutBack overshooting slightly.
		iTween.MoveFrom(button,iTween.Hash("position",Bt_start.transform.position,"time",time,"easetype",iTween.EaseType.easeOutBack));
		iTween.ScaleFrom(button,iTween.Hash("scale",Vector3.zero,"time",time,"easetype",iTween.EaseType.easeOutBack));
	}

	public void FeedBack(){
		EasySDK.CallFeedBack();
	}
	
}
