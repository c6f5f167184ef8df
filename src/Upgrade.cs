/*
 * Counts rapid presses toward 70 and, once 70 are reached, plays a sound and loads the "scupgrade"
 * scene. OnClickUpgradeBtn lowers ClickCountSt and rearms the 3-second countSt window. Each frame,
 * Update shows progress on countbar as (70 - count) / 70 and drains the window by the frame time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Upgrade : MonoBehaviour
{
    #region ±äÁ¿ÉùÃ÷
    public Image countbar;
    public AudioClip clip; //µ÷Óę·¶Î§
    AudioSource source;      //²¥·ĆÆ÷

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
        //ŅȊȊFillŚÆÁéµÄĐŁŒìĐĐŚÛ˛ÈÆ®Ê”Ăâ·Ń°līÖĐĐŁŒìÈ«ŚŁŸŰčʦ·ŰŐûÈĄ÷ȘąѓČšżȚĐĄÓڎÌȘŸÊŚı¬ÒÔ±ÌÀ? ŚÅĐĐĂâ·ŃÒ»äȌÓĂŹ«Î°Ö?·Ż????010
        countbar.fillAmount = (70 - ClickCountSt) / 70f;//ŰŃČçđûĐÞÕýÎÄ±äÁżClickCountStÍłÒ»Ö´?×ÜĘýÁżŁșąśÓŚ????010

        countSt -= Time.deltaTime;//ŒÆĘ±??

        // Once the window has run out, the count returns to 70 on every frame until another press
        // rearms it.
        if (countSt <= 0)
        {
            ClickCountSt = 70;// ŚÆ¶ÊŚmĐŁŒì³Ì

        }
    }
    #endregion

    #region ×ÔŒș×öµÄşŻêý
    /// <summary>
    /// Being an iterator, it does nothing until its enumerator is advanced, such as by
    /// StartCoroutine.
    /// </summary>
    IEnumerator OnClickUpgradeBtn()
    {
        if (countSt >= 0)
        {
            ClickCountSt--;//ĐŁŒì¹ęÔòbut¿Ű·ÖÇéżöşÍ¶ÎÎ»Ęšµç

            if (ClickCountSt <= 0)
            {
                source.PlayOneShot(clip, 0.5f);
                // The count is restored before the wait, so presses during the 0.5-second delay
                // start again from 70.
                ClickCountSt = 70;

                yield return new WaitForSeconds(0.5f);

                Application.LoadLevel("scupgrade");//Ôȍ»ńÈĄËűŁŹ»»ŒÓÔسĄŒ­”ŚĐŁŒì³Ì

            }
        }
        else
        {

            // A press after the window lapsed restarts the count and counts itself, giving 69.
            ClickCountSt = 70;
            ClickCountSt--;

        }
        // Each press that reaches this line grants another 3 seconds, so pauses shorter than that
        // keep the count.
        countSt = 3;
    }
    #endregion
}
