using UnityEngine;
using System.Collections;
using UnityEngine.UI; /* Uses the UI functionality. */

/* Contains the class that loads easy or hard mode after several clics. */
public class HardEasy : MonoBehaviour
{
	// Variables for the mode select menu anti adclick mechanism.
	private int ClickCountSt = 3;
	/// <summary>
	/// Both buttons share this counter, so taps on either count toward whichever button reaches
	/// zero.
	/// </summary>
	private float countSt = 5f;

	// Loads easy mode after several clicks.
	IEnumerator OnClickLevelEasyBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				// Waits one second before saving the mode and loading the scene.
				yield return new WaitForSeconds(1f);
				PlayerPrefs.SetInt("HARD", 0);
				Application.LoadLevel("scplay");
			}
		}
		else
		{
			// A tap after the pause starts a new run and counts itself, leaving 2.
			ClickCountSt = 3;
			ClickCountSt--;
		}

		countSt = 5f;
	}

	// Loads hard mode after several clicks.
	IEnumerator OnClickLevelHardBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				// Waits one second before saving the mode and loading the scene.
				yield return new WaitForSeconds(1f);
				PlayerPrefs.SetInt("HARD", 1);
				Application.LoadLevel("scplayhard");
			}
		}
		else
		{
			ClickCountSt = 3;
			ClickCountSt--;
		}

		countSt = 5f;
	}
}
