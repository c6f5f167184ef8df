/*
 * Runs a click-to-upgrade panel. Each frame, Update refreshes the level and cost labels from
 * PlayerPrefs, draws click progress on countbar and counts down a 3-second streak timer.
 * OnClickbarrelpoBtn spends one of 100 clicks per purchase attempt. While clicks keep arriving
 * within 3 seconds the count keeps falling, and once the timer runs out Update refills it to 100.
 * On the hundredth click the current BARRELPOLV step sets the material cost, which is deducted
 * from the saved PLY* balances before BARRELPOLV and BARRELAREALV both advance by 2. ClickCountSt
 * and countSt are the only state shared between the two paths; everything else lives in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class barrelpower : MonoBehaviour
{
    public Text Barrelpower;
    public Text barrelpowerspend;
    /// <summary>
    /// Its fillAmount tracks how many of the 100 clicks have been spent, and is 0 while the counter
    /// is full.
    /// </summary>
    public Image countbar;
    /// <summary>
    /// Played at half volume when a purchase succeeds; clipban below plays when the balances fall
    /// short.
    /// </summary>
    public AudioClip clip;
    public AudioClip clipban;
    /// <summary>
    /// Fetched in Start; the RequireComponent attribute makes Unity add an AudioSource to the
    /// object.
    /// </summary>
    AudioSource source;

    /// <summary>
    /// Clicks still needed before a purchase is tried. It counts down from 100 and is refilled to
    /// 100 after every attempt, and by Update when the streak timer expires.
    /// </summary>
    float ClickCountSt = 100;
    /// <summary>
    /// Seconds left in the current click streak; each click sets it back to 3 and Update subtracts
    /// frame time from it.
    /// </summary>
    float countSt = 3f;
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Labels are rebuilt every frame from PlayerPrefs, so purchases made by the click handler
        // show on the next frame without any extra call.
        BARRELPOWER();
        Barrelpowerspend();
        // Example: after 25 counted clicks ClickCountSt is 75, giving (100 - 75) / 100 = 0.25.
        countbar.fillAmount = (100 - ClickCountSt) / 100f;

        // The timer keeps going below zero between clicks; the click handler checks its sign to
        // tell a live streak from a lapsed one.
        countSt -= Time.deltaTime; //CoollDownSystem

        if (countSt <= 0)
        {
            // Refilling here every frame while the timer is at or below zero means a pause of 3
            // seconds throws away all clicks made so far.
            ClickCountSt = 100;
        }
    }
    public void BARRELPOWER()
    {
        // BARRELPOLV is stored in steps of 2 (0 to 10), so multiplying by 0.5 shows 0 to 5; a
        // stored 6 shows as LV.3.
        Barrelpower.text = "<color=#ff0000>LV." + (PlayerPrefs.GetInt("BARRELPOLV") * 0.5) + "</Color>";
    }

    public void Barrelpowerspend()
    {
        // Keyed on BARRELAREALV, which the click handler sets to the same value as BARRELPOLV, so
        // the costs shown match the check made on the hundredth click. Values without a case leave
        // the text unchanged.
        switch (PlayerPrefs.GetInt("BARRELAREALV"))
        {
            case 0:
                barrelpowerspend.text = "<color=#ff0000>Steel : 10" + "\nPlastic : 15" + "\nGlass : 10" + "\nGunpowder : 10" + "\nToolkit : 10" + "</Color>";
                break;

            case 2:
                barrelpowerspend.text = "<color=#ff0000>Steel : 15" + "\nPlastic : 25" + "\nGlass : 15" + "\nGunpowder : 15" + "\nToolkit : 15" + "</Color>";
                break;

            case 4:
                barrelpowerspend.text = "<color=#ff0000>Steel : 20" + "\nPlastic : 35" + "\nGlass : 20" + "\nGunpowder : 20" + "\nToolkit : 20" + "</Color>";
                break;

            case 6:
                barrelpowerspend.text = "<color=#ff0000>Steel : 25" + "\nPlastic : 45" + "\nGlass : 25" + "\nGunpowder : 25" + "\nToolkit : 25" + "</Color>";
                break;
            case 8:
                barrelpowerspend.text = "<color=#ff0000>Steel : 30" + "\nPlastic : 60" + "\nGlass : 30" + "\nGunpowder : 30" + "\nToolkit : 30" + "</Color>";
                break;
            case 10:
                // Step 10 is the last: the click handler has no case for it, so no further
                // purchase is possible.
                barrelpowerspend.text = "<color=#ff0000>MAX" + "</Color>";
                break;

        }

    }
    //function
    void OnClickbarrelpoBtn()
    {
        // Balances are read as floats; a key never written reads as 0, which fails every cost
        // check below.
        float Steelcurrency = PlayerPrefs.GetFloat("PLYSTEEL");
        float Glasscurrency = PlayerPrefs.GetFloat("PLYGLASS");
        float Plasticcurrency = PlayerPrefs.GetFloat("PLYPLASTIC");
        float Toolkitcurrency = PlayerPrefs.GetFloat("PLYTOOLKIT");
        float Gunpowdercurrency = PlayerPrefs.GetFloat("PLYGUNPOWDER");

        // A timer of exactly zero still counts as inside the streak. Once the timer has gone
        // negative, the else branch starts a fresh streak instead.
        if (countSt >= 0f)
        {
            ClickCountSt--;
            // Reached on the hundredth click of an unbroken streak; only here is a purchase tried.
            if (ClickCountSt <= 0f)
            {
                // Each case is the current stored step and charges the cost of moving to the next
                // one. A step with no case, such as 10, spends nothing and leaves ClickCountSt at
                // or below zero until Update refills it.
                switch (PlayerPrefs.GetInt("BARRELPOLV"))
                {
                    case 0:
                        // All five balances must cover the cost before anything is deducted, so a
                        // shortfall in any one leaves all of them untouched.
                        if (Plasticcurrency >= 15 && Glasscurrency >= 10 && Toolkitcurrency >= 10 && Steelcurrency >= 10 && Gunpowdercurrency >= 10)
                        {
                            // Refilled at once, so the next purchase needs another 100 clicks.
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 15;
                            Glasscurrency -= 10;
                            Toolkitcurrency -= 10;
                            Gunpowdercurrency -= 10;
                            Steelcurrency -= 10;
                            // Each balance is written back from its local copy minus the cost;
                            // example: 40 plastic becomes 25.
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            // The logs re-read PlayerPrefs, so they show the values just saved
                            // rather than the local copies.
                            Debug.Log("gunpowder : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("plastic : " + PlayerPrefs.GetFloat("PLYPLASTIC"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            // Both keys move to the same step, which keeps the level label and the
                            // cost label in line with each other.
                            PlayerPrefs.SetInt("BARRELPOLV", 2);
                            PlayerPrefs.SetInt("BARRELAREALV", 2);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            // The counter is refilled on failure too, so another attempt needs a
                            // full 100 clicks.
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;

                    // The step from 2 to 4 costs 25 plastic and 15 of each other material.
                    case 2:
                        if (Plasticcurrency >= 25 && Glasscurrency >= 15 && Toolkitcurrency >= 15 && Steelcurrency >= 15 && Gunpowdercurrency >= 15)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 25;
                            Glasscurrency -= 15;
                            Toolkitcurrency -= 15;
                            Gunpowdercurrency -= 15;
                            Steelcurrency -= 15;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("gunpowder : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("plastic : " + PlayerPrefs.GetFloat("PLYPLASTIC"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BARRELPOLV", 4);
                            PlayerPrefs.SetInt("BARRELAREALV", 4);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;

                    // The step from 4 to 6 costs 35 plastic and 20 of each other material.
                    case 4:
                        if (Plasticcurrency >= 35 && Glasscurrency >= 20 && Toolkitcurrency >= 20 && Steelcurrency >= 20 && Gunpowdercurrency >= 20)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 35;
                            Glasscurrency -= 20;
                            Toolkitcurrency -= 20;
                            Gunpowdercurrency -= 20;
                            Steelcurrency -= 20;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("gunpowder : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("plastic : " + PlayerPrefs.GetFloat("PLYPLASTIC"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BARRELPOLV", 6);
                            PlayerPrefs.SetInt("BARRELAREALV", 6);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;

                    // The step from 6 to 8 costs 45 plastic and 25 of each other material.
                    case 6:
                        if (Plasticcurrency >= 45 && Glasscurrency >= 25 && Toolkitcurrency >= 25 && Steelcurrency >= 25 && Gunpowdercurrency >= 25)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 45;
                            Glasscurrency -= 25;
                            Toolkitcurrency -= 25;
                            Gunpowdercurrency -= 25;
                            Steelcurrency -= 25;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("gunpowder : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("plastic : " + PlayerPrefs.GetFloat("PLYPLASTIC"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BARRELPOLV", 8);
                            PlayerPrefs.SetInt("BARRELAREALV", 8);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;

                    // Final purchase: 60 plastic and 30 of each other material move the level to
                    // 10. After that the level label reads LV.5 and the cost label reads MAX.
                    case 8:
                        if (Plasticcurrency >= 60 && Glasscurrency >= 30 && Toolkitcurrency >= 30 && Steelcurrency >= 30 && Gunpowdercurrency >= 30)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 60;
                            Glasscurrency -= 30;
                            Toolkitcurrency -= 30;
                            Gunpowdercurrency -= 30;
                            Steelcurrency -= 30;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("gunpowder : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("plastic : " + PlayerPrefs.GetFloat("PLYPLASTIC"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BARRELPOLV", 10);
                            PlayerPrefs.SetInt("BARRELAREALV", 10);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;
                }
            }
        }
        else
        {
            // A click after the streak has lapsed starts a new one and counts itself, so the
            // counter lands on 99 rather than 100.
            ClickCountSt = 100f;
            ClickCountSt--;
        }
        // Every click, counted or not, restarts the 3-second window, which keeps the streak alive
        // for the next click.
        countSt = 3f;//cooldown
    }
}
