/*
 * Resets BARRICATEDES0, then sets it to 1 when BARRICATELV is 0, so monsters head straight for the
 * player.
 */
using UnityEngine;

public class barricate0Ctrl : MonoBehaviour {
	
	void Start() {
		PlayerPrefs.SetInt("BARRICATEDES0",0);
		if(PlayerPrefs.GetInt("BARRICATELV") == 0){
			PlayerPrefs.SetInt("BARRICATEDES0",1);
		}
	}
}
