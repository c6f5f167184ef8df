/*
 * Runs a 100-click purchase streak for a five-level upgrade that costs steel, glass and toolkit.
 * Each frame, Update shows BULBLV and its next cost, fills countbar with click progress and runs
 * down a 3-second streak timer, refilling the counter when it lapses. OnClickBulbBtn counts clicks
 * within the streak and on the hundredth tries to buy the next level. A purchase deducts from the
 * saved PLY* balances and writes the new level to both BULBLV and FLASHLV. spotlightCtrl reads
 * FLASHLV in Start to size its Light, so the bulb level reaches the spotlight through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class bulb : MonoBehaviour
{
    /// <summary>
    /// Shows the raw BULBLV value, 0 to 5.
    /// </summary>
    public Text Electric;
    /// <summary>
    /// Shows what the next level costs, or MAX at level 5.
    /// </summary>
    public Text electricspend;
    /// <summary>
    /// Its fillAmount rises from 0 toward 1 as the hundred clicks are spent.
    /// </summary>
    public Image countbar;
    public AudioClip clip;
    /// <summary>
    /// Played at half volume when the hundredth click finds a balance too low.
    /// </summary>
    public AudioClip clipban;
    AudioSource source;

    /// <summary>
    /// Clicks still needed before a purchase is tried. The handler decrements it, and every
    /// attempt, success or not, refills it to 100.
    /// </summary>
    float ClickCountSt = 100;
    /// <summary>
    /// Seconds left in the current streak; Update subtracts frame time and each click restores it
    /// to 3.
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
        // Both labels are rebuilt from PlayerPrefs each frame, so a purchase shows on the next
        // frame.
        ELECTRICBULB();
        Electricspend();
        // Example: 90 counted clicks leave ClickCountSt at 10, filling 0.9 of the bar.
        countbar.fillAmount = (100 - ClickCountSt) / 100f;

        // The timer is allowed to run negative; its sign tells the handler whether the last click
        // came within 3 seconds.
        countSt -= Time.deltaTime; //CoollDownSystem

        if (countSt <= 0)
        {
            // Keeps refilling while the streak has lapsed, so an interrupted streak starts over
            // from 100.
            ClickCountSt = 100;
        }
    }
    public void ELECTRICBULB()
    {
        Electric.text = "<color=#ff0000>LV." + PlayerPrefs.GetInt("BULBLV") + "</Color>";
    }

    public void Electricspend()
    {
        // The costs listed match the thresholds the handler checks for the same level; a level
        // with no case leaves the text unchanged.
        switch (PlayerPrefs.GetInt("BULBLV"))
        {
            case 0:
                electricspend.text = "<color=#ff0000>Steel : 10" + "\nGlass : 10" + "\nToolkit : 10" + "</Color>";
                break;

            case 1:
                electricspend.text = "<color=#ff0000>Steel : 30" + "\nGlass : 30" + "\nToolkit : 30" + "</Color>";
                break;

            case 2:
                electricspend.text = "<color=#ff0000>Steel : 45" + "\nGlass : 45" + "\nToolkit : 45" + "</Color>";
                break;
            case 3:
                electricspend.text = "<color=#ff0000>Steel : 60" + "\nGlass : 60" + "\nToolkit : 60" + "</Color>";
                break;
            case 4:
                electricspend.text = "<color=#ff0000>Steel : 80" + "\nGlass : 80" + "\nToolkit : 80" + "</Color>";
                break;
            case 5:
                // Level 5 has no purchase case in the handler, so MAX marks the end.
                electricspend.text = "<color=#ff0000>MAX" + "</Color>";
                break;

        }

    }
    //function
    void OnClickBulbBtn()
    {
        // Only the three materials this upgrade costs are read; an unset key reads 0.
        float Glasscurrency = PlayerPrefs.GetFloat("PLYGLASS");
        float Steelcurrency = PlayerPrefs.GetFloat("PLYSTEEL");
        float Toolkitcurrency = PlayerPrefs.GetFloat("PLYTOOLKIT");

        // A timer of exactly zero still counts as inside the streak; a negative timer falls to the
        // else branch and starts a new one.
        if (countSt >= 0f) 
        {
            ClickCountSt--;
            // The purchase is attempted only when this click exhausts the counter.
            if (ClickCountSt <= 0f)
            {
                // Each case charges the cost of moving from the stored level to the next. At level
                // 5 no case matches, so nothing is spent and the counter stays at or below zero
                // until Update refills it.
                switch (PlayerPrefs.GetInt("BULBLV"))
                {
                    case 0:
                        // All three balances must reach the cost before any is deducted.
                        if (Steelcurrency >= 10 && Glasscurrency >= 10 && Toolkitcurrency >= 10)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Steelcurrency -= 10;
                            Glasscurrency -= 10;
                            Toolkitcurrency -= 10;
                            // Each balance is saved from its local copy; example: 25 steel becomes
                            // 15.
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            // FLASHLV is set to the same value, so spotlightCtrl picks up the new
                            // level the next time its Start runs.
                            PlayerPrefs.SetInt("BULBLV", 1);
                            PlayerPrefs.SetInt("FLASHLV", 1);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            // On a shortfall nothing is deducted and the counter is refilled, so
                            // another try needs 100 more clicks.
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,steel gone");
                            break;
                        }
                        break;

                    // Costs rise with each step: 30 for level 1 to 2, then 45, 60 and 80 of each
                    // material.
                    case 1:
                        if (Steelcurrency >= 30 && Glasscurrency >= 30 && Toolkitcurrency >= 30)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Steelcurrency -= 30;
                            Glasscurrency -= 30;
                            Toolkitcurrency -= 30;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BULBLV", 2);
                            PlayerPrefs.SetInt("FLASHLV", 2);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,steel gone");
                            break;
                        }
                        break;

                    case 2:
                        if (Steelcurrency >= 45 && Glasscurrency >= 45 && Toolkitcurrency >= 45)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Steelcurrency -= 45;
                            Glasscurrency -= 45;
                            Toolkitcurrency -= 45;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BULBLV", 3);
                            PlayerPrefs.SetInt("FLASHLV", 3);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,steel gone");
                            break;
                        }
                        break;

                    case 3:
                        if (Steelcurrency >= 60 && Glasscurrency >= 60 && Toolkitcurrency >= 60)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Steelcurrency -= 60;
                            Glasscurrency -= 60;
                            Toolkitcurrency -= 60;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BULBLV", 4);
                            PlayerPrefs.SetInt("FLASHLV", 4);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,steel gone");
                            break;
                        }
                        break;

                    // Last purchase: 80 of each material takes both keys to 5, after which the
                    // cost label shows MAX.
                    case 4:
                        if (Steelcurrency >= 80 && Glasscurrency >= 80 && Toolkitcurrency >= 80)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Steelcurrency -= 80;
                            Glasscurrency -= 80;
                            Toolkitcurrency -= 80;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGLASS", Glasscurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", Toolkitcurrency);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("glass : " + PlayerPrefs.GetFloat("PLYGLASS"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("BULBLV", 5);
                            PlayerPrefs.SetInt("FLASHLV", 5);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,steel gone");
                            break;
                        }
                        break;
                }
            }
        }
        else
        {
            // The first click after a lapse starts a fresh streak and counts itself, leaving 99.
            ClickCountSt = 100f;
            ClickCountSt--;
        }
        // Every click restores the 3-second window, including the one that made a purchase.
        countSt = 3f;//cooldown
    }
}
