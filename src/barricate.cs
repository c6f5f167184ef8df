/*
 * Runs the same 100-click purchase streak for a second upgrade panel, driven by the single saved
 * key BARRICATELV. Update redraws the level and cost labels each frame, fills countbar with click
 * progress and runs down the 3-second streak timer, refilling the counter once it lapses.
 * OnClickbarricateBtn counts clicks within the streak. On the hundredth click it charges the cost
 * for the current level from the five PLY* balances and raises the level by 1, up to 2.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class barricate : MonoBehaviour
{
    public Text Barrelpower;
    public Text barrelpowerspend;
    public Image countbar;
    public AudioClip clip;
    public AudioClip clipban;
    AudioSource source;

    /// <summary>
    /// Clicks still needed in the current streak; reset to 100 after each attempt, and by Update
    /// when the timer lapses.
    /// </summary>
    float ClickCountSt = 100;
    /// <summary>
    /// Seconds left before the streak lapses; restored to 3 by every click.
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
        BARRICATE();
        Barricatespend();
        // Example: 40 counted clicks leave ClickCountSt at 60, so the bar shows 0.4.
        countbar.fillAmount = (100 - ClickCountSt) / 100f;

        countSt -= Time.deltaTime; //CoollDownSystem

        if (countSt <= 0)
        {
            // A pause of 3 seconds or more discards the partial streak.
            ClickCountSt = 100;
        }
    }
    public void BARRICATE()
    {
        // BARRICATELV is shown as stored, 0 to 2.
        Barrelpower.text = "<color=#ff0000>LV." + PlayerPrefs.GetInt("BARRICATELV") + "</Color>";
    }

    public void Barricatespend()
    {
        // Levels without a case leave the text as it was; level 2 shows MAX because the click
        // handler has no case for it.
        switch (PlayerPrefs.GetInt("BARRICATELV"))
        {
            case 0:
                barrelpowerspend.text = "<color=#ff0000>Steel : 50" + "\nPlastic : 100" + "\nGlass : 75" + "\nGunpowder : 50" + "\nToolkit : 50" + "</Color>";
                break;

            case 1:
                barrelpowerspend.text = "<color=#ff0000>Steel : 100" + "\nPlastic : 200" + "\nGlass : 150" + "\nGunpowder : 100" + "\nToolkit : 100" + "</Color>";
                break;

            case 2:
                barrelpowerspend.text = "<color=#ff0000>MAX" + "</Color>";
                break;
        }

    }
    //function
    void OnClickbarricateBtn()
    {
        // Missing keys read as 0 and fail every check below.
        float Steelcurrency = PlayerPrefs.GetFloat("PLYSTEEL");
        float Glasscurrency = PlayerPrefs.GetFloat("PLYGLASS");
        float Plasticcurrency = PlayerPrefs.GetFloat("PLYPLASTIC");
        float Toolkitcurrency = PlayerPrefs.GetFloat("PLYTOOLKIT");
        float Gunpowdercurrency = PlayerPrefs.GetFloat("PLYGUNPOWDER");

        // A timer of exactly zero still counts as a live streak; a negative one sends the click to
        // the else branch.
        if (countSt >= 0f)
        {
            ClickCountSt--;
            // Only the hundredth click of an unbroken streak tries the purchase.
            if (ClickCountSt <= 0f)
            {
                // At level 2 no case matches, so nothing is spent and the counter stays at or
                // below zero until Update refills it.
                switch (PlayerPrefs.GetInt("BARRICATELV"))
                {
                    case 0:
                        // Level 0 to 1 needs 100 plastic, 75 glass and 50 each of toolkit, steel
                        // and gunpowder. Any single shortfall fails the whole purchase without
                        // deducting anything.
                        if (Plasticcurrency >= 100 && Glasscurrency >= 75 && Toolkitcurrency >= 50 && Steelcurrency >= 50 && Gunpowdercurrency >= 50)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 100;
                            Glasscurrency -= 75;
                            Toolkitcurrency -= 50;
                            Gunpowdercurrency -= 50;
                            Steelcurrency -= 50;
                            // Example: 120 plastic drops to 20 after the first purchase.
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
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
                            // Saved after the balances; on the following frame the cost label
                            // switches to the next level's prices.
                            PlayerPrefs.SetInt("BARRICATELV", 1);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            // A failed attempt still costs the full streak: the counter goes back
                            // to 100.
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("glass,toolkit,plastic,steel,gunpowder gone");
                            break;
                        }
                        break;

                    case 1:
                        // Level 1 to 2 costs double every amount of the first purchase.
                        if (Plasticcurrency >= 200 && Glasscurrency >= 150 && Toolkitcurrency >= 100 && Steelcurrency >= 100 && Gunpowdercurrency >= 100)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            Plasticcurrency -= 200;
                            Glasscurrency -= 150;
                            Toolkitcurrency -= 100;
                            Gunpowdercurrency -= 100;
                            Steelcurrency -= 100;
                            PlayerPrefs.SetFloat("PLYSTEEL", Steelcurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", Gunpowdercurrency);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYPLASTIC", Plasticcurrency);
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
                            PlayerPrefs.SetInt("BARRICATELV", 2);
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
            // The first click after a lapsed streak counts itself, so the counter becomes 99.
            ClickCountSt = 100f;
            ClickCountSt--;
        }
        // Restarting the window here lets the next click continue the streak.
        countSt = 3f;//cooldown
    }
}
