/*
 * Shows the one barricade object that matches the saved BARRICATELV (0, 1 or 2) and hides the
 * other two. Any other value leaves their active state as the scene set it.
 */
using UnityEngine;

public class barricatepre : MonoBehaviour {


	public GameObject barricate0;
	public GameObject barricate1;
	public GameObject barricate2;

	void Start () {
		// Scripts on an object switched off here get no Start call while it stays inactive.
		switch(PlayerPrefs.GetInt("BARRICATELV")){
		case 0:
			barricate0.SetActive(true);
			barricate1.SetActive(false);
			barricate2.SetActive(false);
			break;
			
		case 1:
			barricate0.SetActive(false);
			barricate1.SetActive(true);
			barricate2.SetActive(false);
			break;
			
		case 2:
			barricate0.SetActive(false);
			barricate1.SetActive(false);
			barricate2.SetActive(true);
			break;
		}

	}
	

}
