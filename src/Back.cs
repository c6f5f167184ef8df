using UnityEngine;
using UnityEngine.UI; /* Uses the UI functionality. */

/* Contains the class for the level select back button functionality. */
public class Back : MonoBehaviour
{
	public GameObject canvas1, canvas2, canvaslv;
	public Image countbar;

	// Variables for the level select menu anti adclick mechanism.
	private float ClickCountSt = 70f, countSt = 3f;

	// Contains the level select back button logic.
	void Update()
	{
		// Bar fills as taps accumulate, e.g. 35 of 70 taps leaves ClickCountSt at 35 and gives
		// 0.5.
		countbar.fillAmount = (70f - ClickCountSt) / 70f;
		countSt -= Time.deltaTime;
		// After 3 seconds without a tap the count restarts at 70 and the bar empties.
		if (countSt <= 0f) { ClickCountSt = 70f; }
	}

	// Completes the level select back button logic.
	void OnClickLevelEhbackBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0f)
			{
				// Restarting the count lets the button be used again without 70 fresh taps being
				// skipped.
				ClickCountSt = 70f;
				canvas1.SetActive(true);
				canvas2.SetActive(true);
				canvaslv.SetActive(false);
			}
		}
		else
		{
			// A tap after the pause starts a new run and counts itself, leaving 69.
			ClickCountSt = 70f;
			ClickCountSt--;
		}

		// Each tap restarts the 3 second window.
		countSt = 3f;
	}
}
