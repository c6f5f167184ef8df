using UnityEngine;
using UnityEngine.UI; /* Uses the UI functionality. */

/* Contains the class that loads the levels. */
public class Lv19 : MonoBehaviour
{
	public GameObject canvas1, canvas2, canvaslv;
	public Image countbar;

	// Variables for the mode select menu anti adclick mechanism.
	private float ClickCountSt = 70f, countSt = 3f;

	// Contains the loading zone button logic.
	void Update()
	{
		// Bar fills as taps accumulate, e.g. 35 of 70 taps leaves ClickCountSt at 35 and gives
		// 0.5.
		countbar.fillAmount = (70f - ClickCountSt) / 70f;
		countSt -= Time.deltaTime;
		// After 3 seconds without a tap the count restarts at 70 and the bar empties.
		if (countSt <= 0f) { ClickCountSt = 70f; }
	}

	// Completes the loading zone 19 button logic.
	void OnClickLevelStartBtn19()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0f)
			{
				// Restarting the count lets the button be used again with a fresh 70 taps.
				ClickCountSt = 70f;
				PlayerPrefs.SetInt("LV", 19);
				canvas1.SetActive(false);
				canvas2.SetActive(false);
				canvaslv.SetActive(true);
			}
		}
		else
		{
			// A tap after the pause starts a new run and counts itself, leaving 69.
			ClickCountSt = 70f;
			ClickCountSt--;
		}

		countSt = 3f;
	}
}
