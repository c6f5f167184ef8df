/*
 * Drives one enemy. It walks a NavMeshAgent toward the barricade or the player, stops to attack
 * within attackDist, takes damage, and dies or vanishes when other objects send it messages. Start
 * launches two coroutines that share monsterState: CheckMonsterState sets trace or attack from
 * distance every 0.1 s, and MonsterAction acts on that state each frame. The PlayerPrefs flag
 * BARRICATEDES0 picks the target in both loops: 0 means the barricade still stands, 1 means go for
 * the player. Health scales with the saved LV and is shown in both a fill bar and a text label.
 */
using UnityEngine;
using System.Collections;

public class MonsterCtrlhard : MonoBehaviour {
	
	public enum MonsterState{ bartrace, barattack, trace, attack, die };
	public MonsterState monsterState = MonsterState.trace;
	
	
	private Transform monsterTr;
	private Transform barricateTr;
	private Transform playerTr;
	
	
	private NavMeshAgent nvAgent;
	
	private bool isDie = false;
	/// <summary>
	/// True only while this monster holds the shared ATTACKSOUND slot, so OnDestroy knows to
	/// release it.
	/// </summary>
	private bool isAttackSound = false;
	
	private Animator animator;
	
	
	
	public float attackDist = 2.0f;
	
	
	public UnityEngine.UI.Image hpbar;
	/// <summary>
	/// Starting health, kept so the bar can show Hp as a fraction of it.
	/// </summary>
	private int initHP;
	public UnityEngine.UI.Text hptext;
	
	
	public GameObject bloodEffect;
	public GameObject bloodDecal;
	
	
	public AudioClip painSfx;
	public AudioClip spawnSfx;
	public AudioClip attackSfx;
	public AudioClip dieSfx;
	public AudioClip traceSfx;
	
	private AudioSource source;
	
	private int Hp;
	
	
	void Start () {
		
		// Health grows by 7 per level: LV 3 gives 40 + 21 = 61.
		Hp = 40+ 7*PlayerPrefs.GetInt("LV");
		initHP = Hp;
		// Must come after initHP is set, since the label prints both values.
		hpText();
		
		monsterTr = gameObject.GetComponent<Transform>();
		
		source = GetComponent<AudioSource>();
		
		playerTr = GameObject.FindWithTag("Player").GetComponent<Transform>();
		
		
		// The barricade is looked up only while it stands. If BARRICATEDES0 is already 1,
		// barricateTr stays null and both coroutines take the player branch for as long as the
		// flag stays 1.
		if(PlayerPrefs.GetInt("BARRICATEDES0") == 0){
			barricateTr = GameObject.FindWithTag("BARRICATE0").GetComponent<Transform>(); 
		}
		
		
		nvAgent = gameObject.GetComponent<NavMeshAgent>();
		
		
		nvAgent.destination = playerTr.position;
		
		// With HARD 0 the speed is 0.45 + 0.07·LV. HARD 1 takes back half the level bonus, so LV 4
		// gives 0.45 + 0.28 - 0.14 = 0.59.
		nvAgent.speed = 0.45f+0.07f*PlayerPrefs.GetInt("LV") - 0.035f*PlayerPrefs.GetInt("HARD")*PlayerPrefs.GetInt("LV");
		
		animator = gameObject.GetComponent<Animator>();
		
		StartCoroutine(CheckMonsterState());
		StartCoroutine(MonsterAction());
		
		source.PlayOneShot(spawnSfx, 0.5f);
	}
	

	
	
	IEnumerator CheckMonsterState(){
		
		while(!isDie){
			
			// The wait comes first, so the initial monsterState (trace by default) holds for the
			// first 0.1 s.
			yield return new WaitForSeconds(0.1f);
			
			
			// A flag value other than 0 or 1 matches neither branch and leaves the state as it
			// was.
			if(PlayerPrefs.GetInt("BARRICATEDES0") == 0){
				float dist0 = Vector3.Distance(barricateTr.position, monsterTr.position);
				
				
				if(dist0 <= attackDist){
					monsterState = MonsterState.attack;
					animator.SetBool("Attack", true);
					animator.SetBool("Trace", false);
					// Stop halts the agent at once; MonsterAction resumes it when the state turns
					// back to trace.
					nvAgent.Stop();
					
				}else{
					monsterState = MonsterState.trace;
					
					animator.SetBool("Trace", true);
					animator.SetBool("Attack", false);
				} 
			}
			
			
			if(PlayerPrefs.GetInt("BARRICATEDES0") == 1){
				
				float dist = Vector3.Distance(playerTr.position, monsterTr.position);
				
				
				if(dist <= attackDist){
					monsterState = MonsterState.attack;
					animator.SetBool("Attack", true);
					animator.SetBool("Trace", false);
					nvAgent.Stop();
					
				}else{
					monsterState = MonsterState.trace;
					
					animator.SetBool("Trace", true);
					animator.SetBool("Attack", false);
				}
				
			}
		}
	}
	
	
	
	IEnumerator MonsterAction(){
		
		while(!isDie){
			
			// Runs once per frame through the yield at the bottom. The die state has no case, and
			// MonsterDie stops this coroutine anyway.
			switch(monsterState){
				
			case MonsterState.trace:
				// The destination is refreshed every frame, so the agent follows a moving player.
				switch(PlayerPrefs.GetInt("BARRICATEDES0")){
				case 0:
					nvAgent.destination = barricateTr.position;
					break;
					
				case 1:
					nvAgent.destination = playerTr.position;
					break;
				}
				nvAgent.Resume();
				break;
				
				
			case MonsterState.attack:
				nvAgent.Stop();
				animator.SetBool("Attack", true);
				// ATTACKSOUND is a PlayerPrefs value shared by every monster. The first to find it
				// 0 sets it to 1, plays the clip and holds the slot for 1 s; others that attack
				// meanwhile skip the sound.
				if(PlayerPrefs.GetInt("ATTACKSOUND") == 0){
					PlayerPrefs.SetInt("ATTACKSOUND",1);
					isAttackSound = true;
					source.PlayOneShot(attackSfx, 0.7f);
					// The loop is suspended during this wait, so a switch back to trace takes
					// effect only after it.
					yield return new WaitForSeconds(1.0f);
					PlayerPrefs.SetInt("ATTACKSOUND",0);
					isAttackSound = false;
				}
				
				
				break;
			}
			yield return null;
		}	
	}
	
	
	
	/// <summary>
	/// Expects _params[0] to be the hit point (Vector3) and _params[1] the damage (int); other
	/// types fail at the casts.
	/// </summary>
	void OnDamage(object[] _params){
		
		if(!isDie){
			
			source.PlayOneShot(painSfx, 0.5f);
			
			CreateBloodEffect((Vector3)_params[0]);
			
			Hp -= (int)_params[1];
			hpText();
			// The cast to float comes before the division; integer division would give 0 for any
			// partial health. For example, 41 of 61 gives 0.67.
			hpbar.fillAmount = (float)Hp/initHP;
			
			if(Hp <= 0){
				MonsterDie();
			}
			
			animator.SetTrigger("IsHit");
		}
	}
	
	
	/// <summary>
	/// The isDie guard makes a second killing blow do nothing. Each death notifies every
	/// Player-tagged object once through OnMonsterDie, which PlayerCtrl uses to count kills and pay
	/// rewards.
	/// </summary>
	void MonsterDie(){
		
		if(!isDie){
			
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
			
			foreach(GameObject player in players){
				
				player.SendMessage("OnMonsterDie", SendMessageOptions.DontRequireReceiver);
			}
			
			// Ends both state loops at once, including a pending attack-sound wait; OnDestroy then
			// releases ATTACKSOUND if this monster held it.
			StopAllCoroutines();
			
			isDie = true;
			
			source.PlayOneShot(dieSfx, 1.0f);
			monsterState = MonsterState.die;
			
			nvAgent.Stop();
			
			animator.SetTrigger("IsDie");
			
			
			// GetComponentsInChildren also returns this object's own components, so the next loop
			// finds the root SphereColliders again.
			foreach(Collider coll in gameObject.GetComponentsInChildren<SphereCollider>()){
				coll.enabled = false;
			}
			
			
			foreach(Collider coll in gameObject.GetComponents<SphereCollider>()){
				coll.enabled = false;
			}
			
			
			foreach(Collider coll in gameObject.GetComponents<CapsuleCollider>()){
				coll.enabled = false;
			}
			
			// The body stays for 1.5 s after the IsDie trigger, then is removed.
			Destroy(gameObject, 1.5f);
		}
	}
	
	
	void CreateBloodEffect(Vector3 pos){
		
		GameObject blood1 = (GameObject)Instantiate(bloodEffect, pos, Quaternion.identity);
		Destroy(blood1, 2.0f);
		
		// The decal sits 0.02 below the monster's origin rather than at the hit point.
		Vector3 decalPos = monsterTr.position - (Vector3.up * 0.02f);
		// A 90° turn about X lays the decal flat; the integer Random.Range gives a Z spin from 0
		// to 359.
		Quaternion decalRot = Quaternion.Euler(90, 0, Random.Range(0, 360));
		GameObject blood2 = (GameObject)Instantiate(bloodDecal, decalPos, decalRot);
		
		// A uniform scale between 1.0 and 1.5, so no two decals match in size.
		float scale = Random.Range(1.0f, 1.5f);
		blood2.transform.localScale = new Vector3(scale, scale, scale);
		
		Destroy(blood2, 3.0f);
	}
	
	
	/// <summary>
	/// PlayerCtrl.PlayerDie sends this to every BODY-tagged object. The monster is removed at the
	/// end of the frame, so the IsPlayerDie trigger has no time to play.
	/// </summary>
	void OnPlayerDie(){
		
		StopAllCoroutines();
		nvAgent.Stop();
		animator.SetTrigger("IsPlayerDie");
		Destroy(gameObject, 0.0f);
	}
	
	
	/// <summary>
	/// Barrel damage is 15 plus 10 per BARRELPOLV.
	/// </summary>
	void Expbarrel(){
		
		// Same guarded path as OnDamage but with no blood effect; at BARRELPOLV 2 a blast takes 35
		// HP.
		if(!isDie){
			Hp -= 15+10*PlayerPrefs.GetInt("BARRELPOLV");
			hpText();
			hpbar.fillAmount = (float)Hp/initHP;
			
			Debug.Log("Monster HP = " + Hp.ToString());
			
			if(Hp <= 0){
				MonsterDie();
			}
			
			animator.SetTrigger("IsHit");
		}
	}
	
	/// <summary>
	/// PlayerCtrl sends this when the kill target is reached; it removes the monster at once.
	/// </summary>
	void IsGameWin(){
		Destroy(gameObject, 0.0f);
	}
	
	// Frees ATTACKSOUND when this monster goes during its 1 s wait.
	void OnDestroy(){
		if(isAttackSound){
			PlayerPrefs.SetInt("ATTACKSOUND",0);
		}
	}
	
	/// <summary>
	/// Prints the starting value before the current one, e.g. "HP : 61 / 41", in blue rich text.
	/// </summary>
	void hpText(){
		hptext.text = "<color=#0000ff>HP : " + initHP.ToString() + " / " + Hp.ToString() + "</Color>" ;  
	}
}
