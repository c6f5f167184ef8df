/*
 * Sizes the attached Light from BULBLV: range 5 + 3 and intensity 1 + 1.5 per level, so level 2
 * gives 11 and 4.
 */
using UnityEngine;

public class bulbCtrl : MonoBehaviour {
	
	private Light light1; 

	void Start(){

		light1 = GetComponent<Light>();
		light1.range = 5.0f + 3*PlayerPrefs.GetInt("BULBLV");
		light1.intensity = 1.0f + 1.5f*PlayerPrefs.GetInt("BULBLV");
	}
}
