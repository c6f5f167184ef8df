/*
 * Runs a hold-to-upgrade button for the GUNPOWERLV level, paid for with three PlayerPrefs amounts:
 * PLYSTEEL, PLYGUNPOWDER and PLYTOOLKIT. Upfire's raycast calls OnClickGunpowerBtn about once per
 * frame while it hits an object tagged GUNPOWER. Each call lowers a 100-step counter and restarts
 * a 3-second timeout. Update refreshes the labels from PlayerPrefs, draws the counter on countbar
 * and resets it once the timeout lapses. When the counter hits zero, the current level's cost is
 * checked against all three amounts and deducted from each, and GUNPOWERLV and RPMLV advance
 * together by 2.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Gunpower : MonoBehaviour
{
    public UnityEngine.UI.Text gunpower;
    public UnityEngine.UI.Text gunpowerspend;
    public UnityEngine.UI.Image countbar;
    public AudioClip clip;
    public AudioClip clipban;
    AudioSource source;

    /// <summary>
    /// Hold progress counted down from 100, with the upgrade attempt at 0. countbar shows (100 -
    /// value) / 100, so 40 remaining gives a fill of 0.6.
    /// </summary>
    private float ClickCountSt = 100f;
    /// <summary>
    /// Seconds a hold may pause before it is abandoned. This is shorter than the 5 seconds FullHP
    /// allows.
    /// </summary>
    private float countSt = 3f;

    void Start()
    {
        // RequireComponent guarantees this exists; it plays the success clip and the clipban
        // refusal clip.
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        GUNPOWER();
        Gunpowerspend();
        countbar.fillAmount = (100f - ClickCountSt) / 100f;
        countSt -= Time.deltaTime;
        // After 3 seconds without a call, the counter is forced back to 100 each frame. countSt
        // keeps falling until a call resets it.
        if (countSt <= 0f)
        {
            ClickCountSt = 100f;
        }
    }
    public void GUNPOWER()
    {
        // Stored levels advance by 2 and are displayed halved, so stored 4 shows LV.2 and stored
        // 10 shows LV.5.
        gunpower.text = "<color=#ff0000>LV." + (PlayerPrefs.GetInt("GUNPOWERLV") * 0.5) + "</Color>";
    }
    public void Gunpowerspend()
    {
        // Each level costs the same amount of all three resources: 10, 30, 50, 70, then 100.
        // Stored 10 shows MAX, and any other value leaves the label unchanged.
        switch (PlayerPrefs.GetInt("GUNPOWERLV"))
        {
            case 0:
                gunpowerspend.text = "<color=#ff0000>Steel : " + 10 + "\nGunpowder : " + 10 + "\nToolkit : " + 10 + "</Color>";
                break;
            case 2:
                gunpowerspend.text = "<color=#ff0000>Steel : " + 30 + "\nGunpowder : " + 30 + "\nToolkit : " + 30 + "</Color>";
                break;
            case 4:
                gunpowerspend.text = "<color=#ff0000>Steel : " + 50 + "\nGunpowder : " + 50 + "\nToolkit : " + 50 + "</Color>";
                break;
            case 6:
                gunpowerspend.text = "<color=#ff0000>Steel : " + 70 + "\nGunpowder : " + 70 + "\nToolkit : " + 70 + "</Color>";
                break;
            case 8:
                gunpowerspend.text = "<color=#ff0000>Steel : " + 100 + "\nGunpowder : " + 100 + "\nToolkit : " + 100 + "</Color>";
                break;
            case 10:
                gunpowerspend.text = "<color=#ff0000>MAX</Color>";
                break;
        }
    }

    void OnClickGunpowerBtn()
    {
        // PlayerPrefs.GetFloat returns 0 for missing keys, so a player with no saved amounts
        // cannot afford even the first upgrade.
        float plySteel = PlayerPrefs.GetFloat("PLYSTEEL"); 
        float plygunpo = PlayerPrefs.GetFloat("PLYGUNPOWDER");
        float plytoolkit = PlayerPrefs.GetFloat("PLYTOOLKIT");

        // Inside the 3-second window, the call counts as one more hold step.
        if (countSt >= 0f)
        {
            ClickCountSt -= 1f;

            if (ClickCountSt <= 0f)
            {
                // Stored level 10 has no case here, so a finished hold at the top level does
                // nothing. The counter then keeps going below 0 until the timeout.
                switch (PlayerPrefs.GetInt("GUNPOWERLV"))
                {
                    case 0:
                        // All three amounts must reach the cost. For example, at level 0 with
                        // steel 25, gunpowder 10 and toolkit 9, the toolkit check fails, so
                        // nothing is spent even though steel and gunpowder would suffice.
                        if (plySteel >= 10 && plygunpo >= 10 && plytoolkit >= 10)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            // Deduction works on local copies read at the start of the call, and
                            // each copy is then written back. For example, 25 steel becomes 15.
                            plySteel -= 10f;
                            plygunpo -= 10f;
                            plytoolkit -= 10f;
                            PlayerPrefs.SetFloat("PLYSTEEL", plySteel);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", plygunpo);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", plytoolkit);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("gunpo : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            // RPMLV is set to the same value as GUNPOWERLV on each upgrade here.
                            PlayerPrefs.SetInt("GUNPOWERLV", 2);
                            PlayerPrefs.SetInt("RPMLV", 2);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            // A refused attempt spends nothing; it plays the refusal clip and
                            // restarts the hold from 100.
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("gunpowder,toolkit,steel gone");
                        }
                        break;
                    case 2:
                        if (plySteel >= 30 && plygunpo >= 30 && plytoolkit >= 30)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            plySteel -= 30f;
                            plygunpo -= 30f;
                            plytoolkit -= 30f;                          
                            PlayerPrefs.SetFloat("PLYSTEEL", plySteel);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", plygunpo);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", plytoolkit);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("gunpo : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("GUNPOWERLV", 4);
                            PlayerPrefs.SetInt("RPMLV", 4);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("gunpowder,toolkit,steel gone");
                        }
                        break;
                    case 4:
                        if (plySteel >= 50 && plygunpo >= 50 && plytoolkit >= 50)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            plySteel -= 50f;
                            plygunpo -= 50f;
                            plytoolkit -= 50f;
                            PlayerPrefs.SetFloat("PLYSTEEL", plySteel);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", plygunpo);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", plytoolkit);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("gunpo : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("GUNPOWERLV", 6);
                            PlayerPrefs.SetInt("RPMLV", 6);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("gunpowder,toolkit,steel gone");
                        }
                        break;
                    case 6:
                        if (plySteel >= 70 && plygunpo >= 70 && plytoolkit >= 70)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            plySteel -= 70f;
                            plygunpo -= 70f;
                            plytoolkit -= 70f;
                            PlayerPrefs.SetFloat("PLYSTEEL", plySteel);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", plygunpo);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", plytoolkit);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("gunpo : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("GUNPOWERLV", 8);
                            PlayerPrefs.SetInt("RPMLV", 8);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("gunpowder,toolkit,steel gone");
                        }
                        break;
                    case 8:
                        // This is the last paid step: 100 of each resource raises the stored level
                        // to 10, after which the label shows MAX.
                        if (plySteel >= 100 && plygunpo >= 100 && plytoolkit >= 100)
                        {
                            ClickCountSt = 100f;
                            source.PlayOneShot(clip, 0.5f);
                            plySteel -= 100f;
                            plygunpo -= 100f;
                            plytoolkit -= 100f;
                            PlayerPrefs.SetFloat("PLYSTEEL", plySteel);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYGUNPOWDER", plygunpo);
                            PlayerPrefs.Save();
                            PlayerPrefs.SetFloat("PLYTOOLKIT", plytoolkit);
                            PlayerPrefs.Save();
                            Debug.Log("steel : " + PlayerPrefs.GetFloat("PLYSTEEL"));
                            Debug.Log("gunpo : " + PlayerPrefs.GetFloat("PLYGUNPOWDER"));
                            Debug.Log("toolkit : " + PlayerPrefs.GetFloat("PLYTOOLKIT"));
                            PlayerPrefs.SetInt("GUNPOWERLV", 10);
                            PlayerPrefs.SetInt("RPMLV", 10);
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            source.PlayOneShot(clipban, 0.5f);
                            ClickCountSt = 100f;
                            Debug.Log("gunpowder,toolkit,steel gone");
                        }
                        break;
                }
            }
        }

        else
        {
            // The window had lapsed, so this call begins a new hold and already counts as its
            // first step, leaving 99.
            ClickCountSt = 100f;
            ClickCountSt -= 1f;
        }

        // This is set on every call, including refusals, so each message restarts the 3-second
        // timeout.
        countSt = 3f;
    }
}
