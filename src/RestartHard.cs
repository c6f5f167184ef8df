/*
 * Same repeated-click restart as Restart, except that the final click reloads scplayhard. Each
 * click must come within 0.03 s of game time of the previous one, and the hundredth hides the
 * menu, clears PAUSE and restores normal time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartHard : MonoBehaviour {
	
	public Image countbar;
	public GameObject menu;
	
	private float ClickCountSt;
	private float countSt;
	
	void Start () {
		ClickCountSt = 100.0f;
		countSt = 0.03f;
	}
	
	void Update () {
		countbar.fillAmount = (100.0f - ClickCountSt) / 100.0f;
		countSt = countSt -Time.deltaTime;
		if(countSt <= 0.0f ){
			ClickCountSt = 100.0f;
		}
	}
	
	void OnClickRestartBtn() {
		if(countSt >=0.0f){
			ClickCountSt -= 1.0f;
			if(ClickCountSt <= 0.0f){
				ClickCountSt = 100.0f;
				menu.SetActive(false);
				PlayerPrefs.SetInt("PAUSE",0);
				Time.timeScale = 1; 
				Application.LoadLevel("scplayhard");
			}
		}else{
			ClickCountSt = 100.0f;
			ClickCountSt -= 1.0f;
		}
		// Under PlayBtn's timeScale of 0.001 this window lasts about 30 s of real time, because
		// Update subtracts the scaled Time.deltaTime.
		countSt = 0.03f;
	}
}
