/*
 * Barricade with 300 HP that clears BARRICATEDES0 on start and loses 5 + LV per PUNCH trigger,
 * which is 60 hits at LV 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class barricate01Ctrl : MonoBehaviour {
	
		int initHP;
		int hp;
		
		public Image imgHpbar1;
		
		void Start(){
			
			hp = 300;
			initHP = hp;
			PlayerPrefs.SetInt ("BARRICATEDES0",0);
		}
		
		void OnTriggerEnter(Collider coll){
			if(coll.gameObject.tag == "PUNCH"){
				hp = hp- (5+PlayerPrefs.GetInt("LV"));
				Debug.Log("Player HP = " + hp.ToString());
				imgHpbar1.fillAmount = (float)hp / initHP;
				if(hp <= 0){
					// Setting the flag to 1 turns MonsterCtrlhard toward the player.
					PlayerPrefs.SetInt ("BARRICATEDES0",1);
					Destroy(this.gameObject, 0f);
				}
			}
		}
	}
