/*
 * Casts a ray from firePos and sends a click message to the tagged object it hits. The file also
 * defines back, a hold-to-activate button that loads the sclevel scene. Receivers count these
 * repeated messages, so keeping the ray on a button for about 100 frames triggers it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Upfire : MonoBehaviour
{

    public Transform firePos;

    private float timer;

    private float attackCoolTime;

    void Start()
    {
        timer = 0f;
        // At most one raycast runs per frame, because the timer is reset to 0 rather than reduced
        // by the cool time.
        attackCoolTime = 0.01f;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= attackCoolTime)
        {
            timer = 0f;

            RaycastHit hit;

            // The ray reaches 10 units. With DontRequireReceiver, a tagged object that lacks the
            // matching method is skipped without an error.
            if (Physics.Raycast(firePos.position, firePos.forward, out hit, 10))
            {

                // Each tag maps to one method name. A collider has a single tag, so at most one
                // message goes out per hit.
                if (hit.collider.tag == "BACKBTN")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickBackBtn", SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "GUNPOWER")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickGunpowerBtn", SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "BULB")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickBulbBtn", SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "BARRELPOWER")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickbarrelpoBtn", SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "FULLHP")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickfullhpBtn", SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "BARRICATE")
                {
                    Debug.Log("click");
                    hit.collider.gameObject.SendMessage("OnClickbarricateBtn", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

[RequireComponent(typeof(AudioSource))]
public class back : MonoBehaviour
{
    public Image countbar;

    private float ClickCountSt = 100f;
    private float countSt = 3f;

    void Update()
    {

        countbar.fillAmount = (100f - ClickCountSt) / 100f;

        countSt -= Time.deltaTime;

        // This is the same counter as the upgrade buttons, but with a 3-second timeout. 100 calls
        // without a 3-second gap load the scene.
        if (countSt <= 0f)
        {
            ClickCountSt = 100f;
        }
    }

    void OnClickBackBtn()
    {
        if (countSt >= 0f)
        {
            ClickCountSt -= 1f;
            if (ClickCountSt <= 0f)
            {
                ClickCountSt = 100f;
                Application.LoadLevel("sclevel");
            }
        }
        else
        {
            ClickCountSt = 100f;
            ClickCountSt -= 1f;
        }
        countSt = 3f;
    }
}
