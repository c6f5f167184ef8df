/*
 * Barricade with 600 HP that clears BARRICATEDES0 on start and loses 5 + LV per PUNCH trigger. At
 * LV 5 that is 10 per hit, so 60 hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class barricate02Ctrl : MonoBehaviour {
	
	
	int initHP;
	int hp;
	
	public Image imgHpbar1;
	
	void Start(){
		PlayerPrefs.SetInt("BARRICATEDES0",0);
		hp = 600;
		initHP = hp;
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag == "PUNCH"){
			hp = hp- (5+PlayerPrefs.GetInt("LV"));
			Debug.Log("Player HP = " + hp.ToString());
			imgHpbar1.fillAmount = (float)hp / initHP;
			if(hp <= 0){
				// Once set, MonsterCtrlhard chases the player instead.
				PlayerPrefs.SetInt ("BARRICATEDES0",1);
				Destroy(this.gameObject, 0f);
			}
		}
	}
}
