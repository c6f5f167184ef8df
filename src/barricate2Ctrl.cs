/*
 * Barricade with 600 HP that clears BARRICATEDES on start. Each PUNCH trigger takes 5 + LV, so it
 * falls after 100 hits at LV 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class barricate2Ctrl : MonoBehaviour {
	
	int initHP;
	int hp;

	public Image imgHpbar1;

	void Start(){
		
		hp = 600;
		initHP = hp;
		PlayerPrefs.SetInt ("BARRICATEDES",0);
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag == "PUNCH"){
			hp = hp- (5+PlayerPrefs.GetInt("LV"));
			Debug.Log("Player HP = " + hp.ToString());
			imgHpbar1.fillAmount = (float)hp / initHP;
			if(hp <= 0){
				// At zero health it marks BARRICATEDES as 1 and removes itself.
				PlayerPrefs.SetInt ("BARRICATEDES",1);
				Destroy(this.gameObject, 0f);
			}
		}
	}
}
