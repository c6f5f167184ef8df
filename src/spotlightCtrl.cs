/*
 * Sizes the attached Light once at Start from FLASHLV; level 0 gives range 60, spot angle 20 and
 * intensity 3.
 */
using UnityEngine;

public class spotlightCtrl : MonoBehaviour
{
    Light light1;
    void Start()
    {
        light1 = GetComponent<Light>();
        light1.range = 60 + 20 * PlayerPrefs.GetInt("FLASHLV");
        light1.spotAngle = 20 + 6 * PlayerPrefs.GetInt("FLASHLV");
        light1.intensity = 3f + 0.5f * PlayerPrefs.GetInt("FLASHLV");
    }
}
