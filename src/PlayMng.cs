/*
 * Shows the saved PLYSTEEL total in txtSteel every frame, e.g. "steel = 3.5".
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayMng : MonoBehaviour {

	public Text txtSteel;


	public void Start () {
	}
	
	public void Update () {
		DispScore();
	}

	public void DispScore () {

		txtSteel.text = "steel = " + PlayerPrefs.GetFloat("PLYSTEEL");
	}
}
