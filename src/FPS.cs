/*
 * Shows a smoothed frame rate, rounded, on the attached Text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour
{
    Text text;
    float fps = 60;

    private void Awake()
    {
        text = GetComponent<Text>();
    }
    void LateUpdate()
    {
        // At a frame time of 0.0167 s, t is about 0.032, so older values fade over roughly half a
        // second.
        float t = Time.deltaTime / (0.5f + Time.deltaTime);
        float currentFPS = (1.0f / Time.deltaTime);
        fps = Mathf.Lerp(fps, currentFPS, t);
        text.text = Mathf.RoundToInt(fps) + "fps";
    }
}
