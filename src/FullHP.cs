/*
 * Runs a hold-to-upgrade button for the FULLHP level stored in PlayerPrefs, paid for with the
 * PLYFOOD amount. Upfire's raycast sends OnClickfullhpBtn about once per frame while it hits an
 * object tagged FULLHP, and each call lowers a 100-step counter. Update draws that progress on the
 * bar and refreshes the level and cost labels every frame. If the calls stop for 5 seconds, the
 * counter is reset, so the hold must be continuous. When the counter reaches zero, the cost for
 * the current level is checked, deducted and saved, and FULLHPLV and LUCKEYLV both advance by 2.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class FullHP : MonoBehaviour
{
    public UnityEngine.UI.Text Fullhp;
    public UnityEngine.UI.Text fullhpspend;
    public UnityEngine.UI.Image bar;
    public AudioClip clip;
    public AudioClip clipban;

    AudioSource source;

    /// <summary>
    /// Remaining hold steps. It starts at 100, drops by 1 per click call, and an upgrade attempt
    /// happens at 0. The bar shows (100 - value) / 100, so a value of 75 gives a fill of 0.25.
    /// </summary>
    private float ClickCountSt = 100f;
    /// <summary>
    /// Seconds left before an unfinished hold is abandoned. Each click call sets it back to 5, and
    /// Update counts it down.
    /// </summary>
    private float countSt = 5f;

    void Start()
    {
        // RequireComponent guarantees an AudioSource on this object, which plays both the success
        // clip and the refusal clip.
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        Fullhpspend();
        FULLHP();
        countSt -= Time.deltaTime;
        bar.fillAmount = (100f - ClickCountSt) / 100f;
        // Once 5 seconds pass without a click call, the counter is put back to 100 every frame,
        // which empties the bar. countSt keeps going negative until the next call.
        if (countSt <= 0f)
        {
            ClickCountSt = 100f;
        }
    }
    public void FULLHP()
    {
        // Levels are stored in steps of 2 and shown halved, so a stored 6 reads LV.3 and a stored
        // 10 reads LV.5. A missing key reads as 0.
        Fullhp.text = "<color=#ff0000>LV." + (PlayerPrefs.GetInt("FULLHPLV") * 0.5) + "</Color>";
    }
    public void Fullhpspend()
    {
        // Only the even stored levels 0 to 10 have a case. Any other value leaves the cost label
        // as it was.
        switch (PlayerPrefs.GetInt("FULLHPLV"))
        {
            case 0:
                fullhpspend.text = "<color=#ff0000>Food : " + 30 + "</Color>";
                break;
            case 2:
                fullhpspend.text = "<color=#ff0000>Food : " + 70 + "</Color>";
                break;
            case 4:
                fullhpspend.text = "<color=#ff0000>Food : " + 110 + "</Color>";
                break;
            case 6:
                fullhpspend.text = "<color=#ff0000>Food : " + 140 + "</Color>";
                break;
            case 8:
                fullhpspend.text = "<color=#ff0000>Food : " + 150 + "</Color>";
                break;
            case 10:
                fullhpspend.text = "<color=#ff0000>MAX</Color>";
                break;
        }
    }

    void OnClickfullhpBtn()
    {
        // Read on every call, but only used when the counter reaches 0.
        float plyFoodFullHP = PlayerPrefs.GetFloat("PLYFOOD");

        // While the 5-second window is still open, the call counts toward the hold, so about 100
        // consecutive calls are needed.
        if (countSt >= 0f)
        {
            ClickCountSt -= 1f;

            if (ClickCountSt <= 0f)
            {
                // At stored level 10, or at any value without a case, nothing happens here. The
                // counter keeps dropping below 0 until the timeout restores it.
                switch (PlayerPrefs.GetInt("FULLHPLV"))
                {
                    case 0:
                        // Example: with 45 food at level 0, this leaves 15 food and moves the
                        // stored level to 2, shown as LV.1. With 20 food, the else branch runs
                        // instead.
                        if (plyFoodFullHP >= 30)
                        {
                            ClickCountSt = 100f;
                            plyFoodFullHP -= 30f;
                            source.PlayOneShot(clip, 0.5f);
                            PlayerPrefs.SetFloat("PLYFOOD", plyFoodFullHP);
                            PlayerPrefs.Save();
                            Debug.Log("plyfood : " + PlayerPrefs.GetFloat("PLYFOOD"));
                            ClickCountSt = 100f;
                            // LUCKEYLV is set to the same value as FULLHPLV on each upgrade here.
                            PlayerPrefs.SetInt("FULLHPLV", 2);
                            PlayerPrefs.SetInt("LUCKEYLV", 2);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            // With too little food, nothing is saved; the refusal clip plays and
                            // the hold starts over from 100.
                            source.PlayOneShot(clipban, 0.5f);
                            Debug.Log("food gone");
                            ClickCountSt = 100f;
                        }
                        break;
                    case 2:
                        if (plyFoodFullHP >= 70)
                        {
                            ClickCountSt = 100f;
                            plyFoodFullHP -= 70f;
                            source.PlayOneShot(clip, 0.5f);
                            PlayerPrefs.SetFloat("PLYFOOD", plyFoodFullHP);
                            PlayerPrefs.Save();
                            Debug.Log("plyfood : " + PlayerPrefs.GetFloat("PLYFOOD"));
                            ClickCountSt = 100f;
                            PlayerPrefs.SetInt("FULLHPLV", 4);
                            PlayerPrefs.SetInt("LUCKEYLV", 4);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            Debug.Log("food gone");
                            ClickCountSt = 100f;
                        }
                        break;
                    case 4:
                        if (plyFoodFullHP >= 110)
                        {
                            ClickCountSt = 100f;
                            plyFoodFullHP -= 110f;
                            source.PlayOneShot(clip, 0.5f);
                            PlayerPrefs.SetFloat("PLYFOOD", plyFoodFullHP);
                            PlayerPrefs.Save();
                            Debug.Log("plyfood : " + PlayerPrefs.GetFloat("PLYFOOD"));
                            ClickCountSt = 100f;
                            PlayerPrefs.SetInt("FULLHPLV", 6);
                            PlayerPrefs.SetInt("LUCKEYLV", 6);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            Debug.Log("food gone");
                            ClickCountSt = 100f;
                        }
                        break;
                    case 6:
                        if (plyFoodFullHP >= 140)
                        {
                            ClickCountSt = 100f;
                            plyFoodFullHP -= 140f;
                            source.PlayOneShot(clip, 0.5f);
                            PlayerPrefs.SetFloat("PLYFOOD", plyFoodFullHP);
                            PlayerPrefs.Save();
                            Debug.Log("plyfood : " + PlayerPrefs.GetFloat("PLYFOOD"));
                            ClickCountSt = 100f;
                            PlayerPrefs.SetInt("FULLHPLV", 8);
                            PlayerPrefs.SetInt("LUCKEYLV", 8);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            Debug.Log("food gone");
                            ClickCountSt = 100f;
                        }
                        break;
                    case 8:
                        if (plyFoodFullHP >= 150)
                        {
                            ClickCountSt = 100f;
                            plyFoodFullHP -= 150f;
                            source.PlayOneShot(clip, 0.5f);
                            PlayerPrefs.SetFloat("PLYFOOD", plyFoodFullHP);
                            PlayerPrefs.Save();
                            Debug.Log("plyfood : " + PlayerPrefs.GetFloat("PLYFOOD"));
                            ClickCountSt = 100f;
                            PlayerPrefs.SetInt("LUCKEYLV", 10);
                            PlayerPrefs.SetInt("FULLHPLV", 10);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            Debug.Log("food gone");
                            ClickCountSt = 100f;
                        }
                        break;
                }
            }
        }

        else
        {
            // The window had already expired, so this call starts a fresh hold and counts as its
            // first step, leaving 99.
            ClickCountSt = 100f;
            ClickCountSt -= 1f;
        }

        // This runs on every call, including refusals, so each call restarts the 5-second timeout.
        countSt = 5f;
    }
}
