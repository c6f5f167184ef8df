/*
 * Resets BARRICATEDES, then sets it to 1 when BARRICATELV is 0.
 */
using UnityEngine;

public class barricateCtrl : MonoBehaviour {
	
	void Start(){
		PlayerPrefs.SetInt("BARRICATEDES",0);
			if(PlayerPrefs.GetInt("BARRICATELV") == 0){
				PlayerPrefs.SetInt("BARRICATEDES",1);
			}
	}
	

}
