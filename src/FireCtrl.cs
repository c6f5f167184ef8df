/*
 * Fires automatically from firePos on a cooldown taken from the saved RPM level, then casts a ray
 * forward and sends a damage or button message to whatever tagged collider it hits. Two faster
 * timers reuse the same ray as a pointer: pause buttons are checked while the shared PlayerPrefs
 * "PAUSE" value is 0, and resume, back and restart buttons while it is 1. The game managers also
 * write "PAUSE", so those flags decide which branch runs. Fire shows a muzzle flash, plays the
 * shot sound and spawns the bullet prefab.
 */
using UnityEngine;
using System.Collections;

public class FireCtrl : MonoBehaviour
{
    //bullet prefabs part
    public GameObject bullet;
    public Transform firePos;

    //cool timer part
    private float timer = 0.0f;
    private float timerUI = 0.0f;
    private float timerPause = 0.0f;
    private float UICoolTime;
    private float PauseCoolTime;
    /// <summary>
    /// Public, but Start overwrites it from RPMLV.
    /// </summary>
    public float attackCoolTime;

    //sound part
    public AudioClip fireSfx;
    private AudioSource source;

    //flash effect
    public MeshRenderer muzzleFlash;
    // Use this for initialization
    void Start()
    {
        //for pause setting
        PlayerPrefs.SetInt("PAUSE", 0);

        // These very short cooldowns make the button rays run on nearly every frame.
        PauseCoolTime = 0.00001F;
        UICoolTime = 0.01f;
        //gun speed alter
        attackCoolTime = 3f - 0.26f * PlayerPrefs.GetInt("RPMLV");
        //sound source
        source = GetComponent<AudioSource>();

        timer = 0.0f;
        timerUI = 0.0f;
        //muzzle effect is disable
        muzzleFlash.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(firePos.position, firePos.forward * 50.0f, Color.green);
        //elapse time
        timer += Time.deltaTime;
        timerUI += Time.deltaTime;
        timerPause += Time.deltaTime;

        // With RPMLV 5 the cooldown is 3 - 1.3 = 1.7 seconds between shots.
        if (timer >= attackCoolTime)
        {
            //barricate do not shot
            int layerMask = ~(1 << LayerMask.NameToLayer("barricate"));
            //automatic fire
            Fire();
            // Reset to zero instead of subtracting, so leftover frame time is dropped.
            timer = 0.0f;

            // The mask leaves out the "barricate" layer, so shots pass through it; the button rays
            // below use no mask.
            RaycastHit hit;
            //all layer barricate up
            if (Physics.Raycast(firePos.position, firePos.forward, out hit, 100.0f, layerMask))
            {
                //human collider check 
                if (hit.collider.tag == "BODY")
                {
                    object[] _params = new object[2];
                    _params[0] = hit.point;
                    // With GUNPOWERLV 3 this gives 20 + 24 = 44 damage; MonsterCtrl.OnDamage reads
                    // the point from index 0 and the damage from index 1.
                    _params[1] = 20 + 8 * PlayerPrefs.GetInt("GUNPOWERLV");
                    hit.collider.gameObject.SendMessage("OnDamage", _params,
                        SendMessageOptions.DontRequireReceiver);
                }
                //barrel collider check
                if (hit.collider.tag == "BARREL")
                {
                    // No parameters are sent; BarrelCtrl.OnDamage explodes on the first hit.
                    hit.collider.gameObject.SendMessage("OnDamage",
                        SendMessageOptions.DontRequireReceiver);
                }
                //wall collider check
                if (hit.collider.tag == "WALL")
                {
                    // The wall receives only the hit point.
                    object[] _params = new object[1];
                    _params[0] = hit.point;
                    hit.collider.gameObject.SendMessage("OnDamage", _params,
                        SendMessageOptions.DontRequireReceiver);
                }
                //recenter collider check
                if (hit.collider.tag == "RECENTER")
                {
                    // Shooting this collider acts as a button press.
                    hit.collider.gameObject.SendMessage("OnClickrecenterBtn",
                        SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        //pause setting
        if (timerUI >= UICoolTime && PlayerPrefs.GetInt("PAUSE") == 0)
        {
            // This ray only picks buttons and fires no bullet.
            timerUI = 0.0f;
            RaycastHit hit;
            //pause button check
            if(Physics.Raycast(firePos.position, firePos.forward, out hit, 100.0f))
            {
                if (hit.collider.tag == "PAUSEBTN")
                {
                    hit.collider.gameObject.SendMessage("OnClickPauseBtn",
                        SendMessageOptions.DontRequireReceiver);
                }
            }

        }

        //resume setting
        if (timerPause >= PauseCoolTime && PlayerPrefs.GetInt("PAUSE") == 1)
        {
            // Runs only while PAUSE is 1, so these buttons respond only on the pause or end
            // screen.
            timerPause = 0.0f;
            RaycastHit hit;
            //shot
            if (Physics.Raycast(firePos.position, firePos.forward, out hit, 100.0f))
            {
                //restart,back,resume button check
                if (hit.collider.tag == "RESUMEBTN")
                {
                    hit.collider.gameObject.SendMessage("OnClickResumeBtn",
                        SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "BACKBTN")
                {
                    hit.collider.gameObject.SendMessage("OnClickBackBtn",
                        SendMessageOptions.DontRequireReceiver);
                }
                if (hit.collider.tag == "RESTARTBTN")
                {
                    hit.collider.gameObject.SendMessage("OnClickRestartBtn",
                        SendMessageOptions.DontRequireReceiver);
                }
            }
        }

    }

    //fire function
    void Fire()
    {
        //muzzle flash
        StartCoroutine(this.ShowMuzzleFlash());
        //sound
        source.PlayOneShot(fireSfx, 2.0f);
        //bullet launch
        Instantiate(bullet, firePos.position, firePos.rotation);
    }
    //muzzle flash
    IEnumerator ShowMuzzleFlash()
    {
        //muzzle axis
        Quaternion rot = Quaternion.Euler(0, 0, Random.Range(0, 360));
        //random muzzle setting
        muzzleFlash.transform.localRotation = rot;

        // The int overload of Random.Range leaves out 360, so the flash gets a random roll from 0
        // to 359 degrees.
        muzzleFlash.enabled = true;
        // Both bounds are equal, so the flash always stays on for 0.05 seconds.
        yield return new WaitForSeconds(Random.Range(0.05f, 0.05f));
        muzzleFlash.enabled = false;
    }


}
