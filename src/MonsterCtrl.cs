using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Enemy that heads for the barricade, or for the player once BARRICATEDES is 1, attacks within
/// attackDist, and takes damage from shots and barrels.
/// </summary>
public class MonsterCtrl : MonoBehaviour
{

    //monster state setting
    public enum MonsterState { bartrace, barattack, trace,attack, die };
    /// <summary>
    /// Only trace, attack and die are ever set; bartrace and barattack are not used here.
    /// </summary>
    public MonsterState monsterState = MonsterState.trace;

    //after how much distance human start attack action
    public float attackDist = 2.0f;

    //transform get param
    private Transform monsterTr;
    private Transform barricateTr;
    private Transform playerTr;

    //navi agent get param
    private NavMeshAgent nvAgent;

    //monster die check
    private bool isDie = false;
    //attack sound flag held by this monster
    private bool isAttackSound = false;

    //animator get param
    private Animator animator;

    //monster Hp
    private int Hp;
    //HpUI part
    public Image hpbar;
    private int initHP;
    public Text hptext;
    //monster's blood effect
    public GameObject bloodEffect;
    //blood stain
    public GameObject bloodDecal;

    //monster sound section
    public AudioClip painSfx;
    public AudioClip spawnSfx;
    public AudioClip attackSfx;
    public AudioClip dieSfx;
    public AudioClip traceSfx;
    private AudioSource source;
    
    
    // Use this for initialization
    void Start()
    {
        //monster Hp point 
        Hp = 40 + 7* PlayerPrefs.GetInt("LV");
        initHP = Hp;
        hpText();
        monsterTr = this.gameObject.GetComponent<Transform>(); //get monster axis
        source = GetComponent<AudioSource>();
        playerTr = GameObject.FindWithTag("Player").GetComponent<Transform>();
        // The barricade is looked up only while BARRICATEDES is 0; later code that reads
        // barricateTr relies on that flag still being 0.
        if (PlayerPrefs.GetInt("BARRICATEDES") == 0)
        {
            barricateTr = GameObject.FindWithTag("BARRICATE").GetComponent<Transform>();
        }
        nvAgent = this.gameObject.GetComponent<NavMeshAgent>();//get monster navimesh

        //monster speed alter
        nvAgent.destination = playerTr.position;
        // At LV 10 and HARD 1 the speed is 0.45 + 0.7 - 0.35 = 0.8; HARD halves the speed gained
        // per level.
        nvAgent.speed = 0.45f + 0.07f * PlayerPrefs.GetInt("LV") - 0.035f * PlayerPrefs.GetInt("HARD") * PlayerPrefs.GetInt("LV");

        animator = this.gameObject.GetComponent<Animator>();//get monster animator
        //monster state check nemerate
        StartCoroutine(this.CheckMonsterState());
        //monster action nemerate
        StartCoroutine(this.MonsterAction());
        //prefix sound
        source.PlayOneShot(spawnSfx, 0.5f);
    }

    //monster state check nemerate function
    IEnumerator CheckMonsterState()
    {
        //is monster die
        while (!isDie)
        {
            // State is rechecked every 0.1 s instead of every frame.
            yield return new WaitForSeconds(0.1f);
            //screen 1
            if (PlayerPrefs.GetInt("BARRICATEDES") == 0)
            {
                //distance check from monster axis to barricade axis
                float dist0 = Vector3.Distance(barricateTr.position, monsterTr.position);
                //distance is less then attackdistance
                if (dist0 <= attackDist)
                {
                    monsterState = MonsterState.attack;
                    //animation change Attack
                    animator.SetBool("Attack", true);
                    animator.SetBool("Trace", false);
                    //monster trace stop
                    nvAgent.Stop();
                }
                else
                {
                    //distance is more then attackdistance
                    monsterState = MonsterState.trace;
                    //animation change Trace
                    animator.SetBool("Trace", true);
                    animator.SetBool("Attack", false);
                }
            }
            //screen 2
            if (PlayerPrefs.GetInt("BARRICATEDES") == 1)
            {
                //distance check from monster axis to player axis
                float dist = Vector3.Distance(playerTr.position, monsterTr.position);
                //distance is less then attackdistance
                if (dist <= attackDist)
                {
                    monsterState = MonsterState.attack;
                    //animation change Attack
                    animator.SetBool("Attack", true);
                    animator.SetBool("Trace", false);
                    //monster trace stop
                    nvAgent.Stop();
                }
                else
                {
                    //distance is more then attackdistance
                    monsterState = MonsterState.trace;
                    //animation change Trace
                    animator.SetBool("Trace", true);
                    animator.SetBool("Attack", false);
                }
            }

        }
    }

    //monster action nemerate function
    IEnumerator MonsterAction()
    {
        //is monster die
        while (!isDie)
        {
            //conditions according monster state
            switch (monsterState)
            {
                case MonsterState.trace://monster state is trace
                    // The target is chosen again each frame, so the monster switches to the player
                    // as soon as BARRICATEDES becomes 1.
                    switch (PlayerPrefs.GetInt("BARRICATEDES"))
                    {
                        case 0:
                            //trace barricade
                            nvAgent.destination = barricateTr.position;
                        break;
                        case 1:
                            //trace player direction
                            nvAgent.destination = playerTr.position;
                        break;
                    }      
                    //trace function run
                    nvAgent.Resume();
                    break;
                case MonsterState.attack://monster state is attack
                    //monster trace stop
                    nvAgent.Stop();
                    animator.SetBool("Attack", true);
                    // ATTACKSOUND is a shared PlayerPrefs flag, so only one monster's attack sound
                    // plays in any 1 s window.
                    if (PlayerPrefs.GetInt("ATTACKSOUND") == 0)
                    {
                        PlayerPrefs.SetInt("ATTACKSOUND", 1);
                        isAttackSound = true;
                        source.PlayOneShot(attackSfx, 0.7f);
                        yield return new WaitForSeconds(1.0f);
                        PlayerPrefs.SetInt("ATTACKSOUND", 0);
                        isAttackSound = false;
                    }
                    break;
            }
            yield return null;
        }
    }
    //bullet hit to monster 
    void OnDamage(object[] _params)
    {
        //Monster Die
        if (!isDie)
        {
            //pain sound
            source.PlayOneShot(painSfx, 0.5f);
            //blood param start position(monster param part) Instantiate
            CreateBloodEffect((Vector3)_params[0]);
            //monster Hp member
            Hp -= (int)_params[1];
            hpText();
            // The ratio drops below 0 when damage overshoots the remaining health.
            hpbar.fillAmount = (float)Hp / initHP; 
            //monster Hp up
            if (Hp <= 0)
            {
                //monster die setting
                MonsterDie();
            }
            animator.SetTrigger("IsHit");
        }
    }

    //monster die function
    void MonsterDie()
    {
        // The isDie guard stops a second death from sending a second OnMonsterDie.
        if (!isDie)
        {
            //monster score param
            GameObject[] scoreObjects = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject o in scoreObjects)
            {
                o.SendMessage("OnMonsterDie", SendMessageOptions.DontRequireReceiver);
            }
            //monster state stop
            StopAllCoroutines();

            //monster die on
            isDie = true;
            source.PlayOneShot(dieSfx, 1.0f);
            //monster state die
            monsterState = MonsterState.die;
            //monster action stop
            nvAgent.Stop();

            //monster animation die
            animator.SetTrigger("IsDie");

            //monster body check delete collider
            foreach (Collider coll in gameObject.GetComponentsInChildren<SphereCollider>())
            {
                coll.enabled = false;
            }
            //monster damage check delete collider
            foreach (Collider coll in gameObject.GetComponents<SphereCollider>())
            {
                coll.enabled = false;
            }
            foreach (Collider coll in gameObject.GetComponents<CapsuleCollider>())
            {
                coll.enabled = false;
            }

            //1.5sec latern delete monster prefabs
            Destroy(this.gameObject, 1.5f);
        }
    }

    void CreateBloodEffect(Vector3 pos)
    {
        //monster blood prefabs Instantiate
        GameObject blood1 = (GameObject)Instantiate(bloodEffect, pos, Quaternion.identity);
        //blood prefabs destroy 2sec latern
        Destroy(blood1, 2.0f);

        //monster axis setting bloodstain position
        Vector3 decalPos = monsterTr.position - (Vector3.up * 0.02f);
        Quaternion decalRot = Quaternion.Euler(90, 0, Random.Range(0, 360));

        //monster bloodstain Instantiate
        GameObject blood2 = (GameObject)Instantiate(bloodDecal, decalPos, decalRot);
        float scale = Random.Range(1.0f, 1.5f);
        blood2.transform.localScale = Vector3.one * scale;

        //destroy 3sec latern bloodstain
        Destroy(blood2, 3.0f);

    }

    //dead monster alter OnPlayerDie
    void OnPlayerDie()
    {
        //monster state stop
        StopAllCoroutines();
        //monster action stop
        nvAgent.Stop();
        //dead monster animation
        animator.SetTrigger("IsPlayerDie");

        //monster destroy delay
        Destroy(this.gameObject, 0.0f);
    }

    void Expbarrel()
    {
        if (!isDie)
        {
            // Barrel damage is 15 plus 10 per BARRELPOLV, so level 2 deals 35.
            Hp -= 15+10* PlayerPrefs.GetInt("BARRELPOLV");
            hpText();
            hpbar.fillAmount = (float)Hp / initHP;
            Debug.Log("Monster HP = " + Hp.ToString());
            if (Hp <= 0)
            {
                //monster die setting
                MonsterDie();
            }
            animator.SetTrigger("IsHit");
        }
         

    }

    void IsGameWin()
    {
        Destroy(this.gameObject, 0.0f);
    }

    //attack sound flag release when the wait was cut off
    void OnDestroy()
    {
        if (isAttackSound)
        {
            PlayerPrefs.SetInt("ATTACKSOUND", 0);
        }
    }

    void hpText()
    {
        // The text shows the maximum first and the current health second.
        hptext.text = "<color=#0000ff>HP : " + initHP.ToString() + " / " + Hp.ToString() + "</Color>";
    }
}
