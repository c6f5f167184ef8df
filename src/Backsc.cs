/*
 * Counts rapid presses toward 70 and, once 70 are reached, plays a sound and loads the "scmain"
 * scene. The press handler lowers ClickCountSt and rearms the 3-second countSt window. Update
 * drains that window, shows progress on countbar, and restores the count to 70 once the window
 * runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Backsc : MonoBehaviour
{
    #region ±äÁ¿ÉùÃ÷
    public AudioClip clip; //µ÷Óę·¶Î§
    AudioSource source;      //²¥·ĆÆ÷

    public Image countbar;//riÇć¶ÈÌőÓ³ÉäÍŒ³Ì 

    float ClickCountSt = 70f;//±äÍ¬ÀàÎÊŽđÕßµã»÷4žöŚÓŽđł±Ö±Ó±ӐÎĘbut¶ŒÐŽ³É100ŚÓ

    float countSt = 3f;//Ňȍ׿ŞĘŒĐŁŒì¶̉Ş
    #endregion

    #region Ä¬ÈÏşŻêý
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();//»ńÈĄŰ»·µ»ŰŇÎïÉÏąŇŌŘČÎǰËű
    }

    // Update is called once per frame
    void Update()
    {
        // Fill rises as the count falls: after 35 presses, (70 - 35) / 70 = 0.5.
        countbar.fillAmount = (70 - ClickCountSt) / 70f;//ŰŃČçđûĐÞÕýÎÄ±äÁżClickCountStÍłÒ»Ö´?×ÜĘýÁżŁșąśÓŚ????010

        countSt -= Time.deltaTime;//ŒÆĘ±??

        if (countSt <= 0)
        {
            ClickCountSt = 70;// ŚÆ¶ÊŚmĐŁŒì³Ì

        }
    }
    #endregion

    #region ×ÔŒș×öµÄşŻêý
    /// <summary>
    /// As an iterator, its body runs only when the enumerator is advanced, for example by
    /// StartCoroutine.
    /// </summary>
    IEnumerator OnClickBackBtn()
    {
        if (countSt >= 0)
        {
            ClickCountSt--;//ĐŁŒì¹ęÔòbut¿Ű·ÖÇéżöşÍ¶ÎÎ»Ęšµç

            if (ClickCountSt <= 0)
            {
                source.PlayOneShot(clip, 0.5f);
                ClickCountSt = 70;

                // This delay gives the clip half a second to play before the scene changes.
                yield return new WaitForSeconds(0.5f);

                Application.LoadLevel("scmain");//Ôȍ»ńÈĄËűŁŹ»»ŒÓÔسĄŒ­”ŚĐŁŒì³Ì

            }
        }
        else
        {

            // The window has already run out, so this press counts as the first of a new run and
            // leaves 69.
            ClickCountSt = 70;
            ClickCountSt--;

        }
        countSt = 3;

    }
    #endregion
}
