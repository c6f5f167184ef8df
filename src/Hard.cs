using UnityEngine;
using UnityEngine.UI; /* Uses the UI functionality. */

/* Contains the class that loads hard mode. */
public class Hard : MonoBehaviour
{
	public Image countbar;

	// Variables for the mode select menu anti adclick mechanism.
	private float ClickCountSt = 70f, countSt = 3f;

	// Contains the mode select Hard button logic.
	void Update()
	{
		// Bar fills as taps accumulate, e.g. 35 of 70 taps leaves ClickCountSt at 35 and gives
		// 0.5.
		countbar.fillAmount = (70f - ClickCountSt) / 70f;
		countSt -= Time.deltaTime;
		// After 3 seconds without a tap the count restarts at 70 and the bar empties.
		if (countSt <= 0f) { ClickCountSt = 70f; }
	}

	// Completes the mode select Hard button logic.
	void OnClickLevelHardBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0f)
			{
				// HARD set to 1 marks hard mode before the hard play scene loads.
				PlayerPrefs.SetInt("HARD", 1);
				Application.LoadLevel("scplayhard");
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
