using UnityEngine;
using System.Collections;
using UnityEngine.UI; /* Uses the UI functionality. */

/* Contains the class for the main menu buttons and level loading functionality. */
public class lvup : MonoBehaviour
{
	public GameObject canvas1, canvas2, canvaslv;

	// Variables for the main menu anti adclick mechanism.
	private int ClickCountSt = 3;
	/// <summary>
	/// All four buttons share one counter and one 5 second window, so taps on any of them count
	/// together.
	/// </summary>
	private float countSt = 5f;

	// Executes before the first frame update.
	public void Start()
	{
		// Starts with the menu canvases shown and the level grid hidden.
		canvas1.SetActive(true);
		canvas2.SetActive(true);
		canvaslv.SetActive(false);
	}

	// Get the back button input.
	public void Update()
	{
		// The tap window runs down here each frame; a tap after it goes negative starts a new
		// count.
		countSt -= Time.deltaTime;
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKey is true every frame the Android back key is held, and the app quits at once.
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}

	// Reveals the level select buttons and grid.
	IEnumerator OnClickLevelStartBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				// Waits one second before swapping the menu canvases for the level grid.
				yield return new WaitForSeconds(1f);
				canvas1.SetActive(false);
				canvas2.SetActive(false);
				canvaslv.SetActive(true);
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

	// Loads the upgrade menu.
	IEnumerator OnClickUpgradeBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				// Waits one second before loading the upgrade scene.
				yield return new WaitForSeconds(1f);
				Application.LoadLevel("scupgrade");
			}
		}
		else
		{
			ClickCountSt = 3;
			ClickCountSt--;
		}

		countSt = 5f;
	}

	// Loads the main menu.
	IEnumerator OnClickBackBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				// Waits one second before loading the main scene.
				yield return new WaitForSeconds(1f);
				Application.LoadLevel("scmain");
			}
		}
		else
		{
			ClickCountSt = 3;
			ClickCountSt--;
		}

		countSt = 5f;
	}

	// Loads the main menu from the level select.
	IEnumerator OnClickLevelEhbackBtn()
	{
		if (countSt >= 0f)
		{
			ClickCountSt--;
			if (ClickCountSt <= 0)
			{
				yield return new WaitForSeconds(1f);
				Application.LoadLevel("scmain");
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
