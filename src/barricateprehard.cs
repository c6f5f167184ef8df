/*
 * Same level switch for two barricade sets. BARRICATELV 0, 1 or 2 shows the pair barricate0 and
 * barricate00, barricate1 and barricate01, or barricate2 and barricate02, and hides the other
 * four. Any other value changes nothing.
 */
using UnityEngine;

public class barricateprehard : MonoBehaviour {

	public GameObject barricate0;
	public GameObject barricate00;
	public GameObject barricate1;
	public GameObject barricate2;
	public GameObject barricate01;
	public GameObject barricate02;

	void Start () {
		// For example, level 2 leaves only barricate2 and barricate02 active. Scripts on the
		// hidden objects get no Start call while those objects stay inactive.
		switch(PlayerPrefs.GetInt("BARRICATELV")){
		case 0:
			barricate0.SetActive(true);
			barricate1.SetActive(false);
			barricate2.SetActive(false);
			barricate00.SetActive(true);
			barricate01.SetActive(false);
			barricate02.SetActive(false);
			break;

		case 1:
			barricate0.SetActive(false);
			barricate1.SetActive(true);
			barricate2.SetActive(false);
			barricate00.SetActive(false);
			barricate01.SetActive(true);
			barricate02.SetActive(false);
			break;
			
		case 2:
			barricate0.SetActive(false);
			barricate1.SetActive(false);
			barricate2.SetActive(true);
			barricate00.SetActive(false);
			barricate01.SetActive(false);
			barricate02.SetActive(true);
			break;
		}
	}
	


}
