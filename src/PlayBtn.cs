/*
 * Pause button that needs many quick taps. Each click within 3 s of the previous one lowers a
 * counter from 100. The hundredth click opens the menu, sets PAUSE to 1 and nearly stops game
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayBtn : MonoBehaviour {

	public Image countbar;
	public GameObject menu;
	
	private float ClickCountSt;
	private float countSt;

	void Start () {
		ClickCountSt = 100.0f;
		countSt = 3.0f;

	}
	
	void Update () {
		countbar.fillAmount = (100.0f - ClickCountSt) / 100.0f;
		countSt = countSt - Time.deltaTime;
		if(countSt <= 0.0f ){
			ClickCountSt = 100.0f;
		}
	}
	
	void OnClickPauseBtn(){

		if(countSt >= 0.0f){
			ClickCountSt -= 1.0f;
			if(ClickCountSt <= 0.0f){
				menu.SetActive(true);
				ClickCountSt = 100.0f;
				PlayerPrefs.SetInt("PAUSE",1);
				// Update subtracts the scaled Time.deltaTime, so at 0.001 the 3 s window here
				// would last about 50 minutes of real time.
				Time.timeScale = 0.001f;
			}
		}else{
			ClickCountSt = 100.0f;
			ClickCountSt -= 1.0f;
		}
		countSt = 3.0f;		
	}
}
