/*
 * Holds the player's health, kill count and loot. Monsters report deaths through OnMonsterDie,
 * which adds random resource rewards to saved PlayerPrefs totals and pays a bonus once enough
 * kills are reached, ending the round. Punches and barrel blasts lower health, and at zero
 * PlayerDie tells every BODY-tagged object that the player died. The win and game-over flags live
 * on the scene's manager, reached through a dynamic field so either manager type works.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour {
	
	private int hp;
	private dynamic gameMgr;
	private int killcount;
	private int wincount;
	private int initHP;
	public Image imgHpbar1;
	public Image imgHpbar2;

	private float steel=0;
	private float food=0;
	private float glass=0;
	private float plastic=0;
	private float gunpowder=0;
	private float toolkit=0;

	public Text killtext;
	public GameObject canvase;
	
	void Start (){
		canvase.SetActive (false);
		// Each FULLHPLV level adds 30: level 2 gives 160 HP.
		hp = 100+30*PlayerPrefs.GetInt("FULLHPLV");
		initHP = hp;
		wincount = 10;
		// Takes the manager that GameManager holds: GameMgr in scplay, GameMgrhard0 in scplayhard.
		GameObject manager = GameObject.Find("GameManager");
		gameMgr = (MonoBehaviour)manager.GetComponent<GameMgr>() ?? manager.GetComponent<GameMgrhard0>();
		killtext.text = "Killcount = " + killcount.ToString();

	}
	
	void OnMonsterDie(){
		killcount = killcount+1;
		
		// Each loot roll is a random base plus level, luck and difficulty terms. Steel at LV 2,
		// LUCKEYLV 1, HARD 1 is (0–1) + 0.1 + 0.07 + 0.3, so 0.47 to 1.47.
		plastic = Random.Range(0.0f, 1.0f) + 0.05f*PlayerPrefs.GetInt("LV") + 0.07f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.3f*PlayerPrefs.GetInt("HARD");
		steel = Random.Range(0.0f, 1.0f)+ 0.05f*PlayerPrefs.GetInt("LV")+ 0.07f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.3f*PlayerPrefs.GetInt("HARD");
		food = Random.Range(0.0f, 1.4f) + 0.8f*PlayerPrefs.GetInt("LV")+ 0.11f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.5f*PlayerPrefs.GetInt("HARD");
		glass = Random.Range(0.0f, 0.8f)+ 0.05f*PlayerPrefs.GetInt("LV")+ 0.05f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.3f*PlayerPrefs.GetInt("HARD");
		gunpowder = Random.Range(0.0f, 1.0f)+ 0.05f*PlayerPrefs.GetInt("LV")+ 0.05f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.3f*PlayerPrefs.GetInt("HARD");
		toolkit = Random.Range(0.0f, 1.8f)+ 0.08f*PlayerPrefs.GetInt("LV")+ 0.13f*PlayerPrefs.GetInt("LUCKEYLV")+ 0.5f*PlayerPrefs.GetInt("HARD");

		Killtext();

		// Each reward is added to its saved total and written to disk right away.
		PlayerPrefs.SetFloat("PLYSTEEL",steel+PlayerPrefs.GetFloat("PLYSTEEL"));
		PlayerPrefs.Save();
		PlayerPrefs.SetFloat("PLYFOOD",food+PlayerPrefs.GetFloat("PLYFOOD"));
		PlayerPrefs.Save();
		PlayerPrefs.SetFloat("PLYGLASS",glass+PlayerPrefs.GetFloat("PLYGLASS"));
		PlayerPrefs.Save();
		PlayerPrefs.SetFloat("PLYPLASTIC",plastic+PlayerPrefs.GetFloat("PLYPLASTIC"));
		PlayerPrefs.Save();
		PlayerPrefs.SetFloat("PLYGUNPOWDER",gunpowder+PlayerPrefs.GetFloat("PLYGUNPOWDER"));
		PlayerPrefs.Save();
		PlayerPrefs.SetFloat("PLYTOOLKIT",toolkit+PlayerPrefs.GetFloat("PLYTOOLKIT"));
		PlayerPrefs.Save();


		Debug.Log("Killcount : " + killcount.ToString());

		// The win needs 10 + 5·LV kills, so 20 at LV 2. The isGameWin check keeps later kills from
		// paying the bonus again.
		if(killcount >= wincount + 5*PlayerPrefs.GetInt("LV") && !gameMgr.isGameWin){

			gameMgr.isGameWin = true;

			// The bonus for each resource is (0–5) + 0.5·LV + LUCKEYLV + 3·HARD, added to the
			// saved total.
			PlayerPrefs.SetFloat("PLYSTEEL",PlayerPrefs.GetFloat("PLYSTEEL")+Random.Range(0.0f, 5.0f)  + 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();
			PlayerPrefs.SetFloat("PLYFOOD",PlayerPrefs.GetFloat("PLYFOOD")+Random.Range(0.0f, 5.0f)  + 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();
			PlayerPrefs.SetFloat("PLYGLASS",PlayerPrefs.GetFloat("PLYGLASS")+Random.Range(0.0f, 5.0f) + 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();
			PlayerPrefs.SetFloat("PLYPLASTIC",PlayerPrefs.GetFloat("PLYPLASTIC")+Random.Range(0.0f, 5.0f) + 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();
			PlayerPrefs.SetFloat("PLYGUNPOWDER",PlayerPrefs.GetFloat("PLYGUNPOWDER")+Random.Range(0.0f, 5.0f) + 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();
			PlayerPrefs.SetFloat("PLYTOOLKIT",PlayerPrefs.GetFloat("PLYTOOLKIT")+Random.Range(0.0f, 5.0f)+ 0.5f*PlayerPrefs.GetInt("LV")+ 1.0f*PlayerPrefs.GetInt("LUCKEYLV")+ 3.0f*PlayerPrefs.GetInt("HARD"));
			PlayerPrefs.Save();

			canvase.SetActive (true);
			GameObject[] monsters = GameObject.FindGameObjectsWithTag("BODY");

			
			foreach(GameObject monster in monsters){
				
				// MonsterCtrlhard removes itself on IsGameWin. DontRequireReceiver lets objects
				// without a handler ignore either message.
				monster.SendMessage("IsGameWin", SendMessageOptions.DontRequireReceiver);
				monster.SendMessage("IsGameOver", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag == "PUNCH"){
			// Each PUNCH trigger costs 5 + LV, which is 7 at LV 2.
			hp = hp- (5+PlayerPrefs.GetInt("LV"));
			Debug.Log ("Player HP = " + hp.ToString());

			imgHpbar1.fillAmount = (float)hp / initHP ;
			imgHpbar2.fillAmount = (float)hp / initHP ;

			// The isGameOver check keeps punches landing after death from running PlayerDie again.
			if(hp <= 0 && !gameMgr.isGameOver){
				PlayerDie();
			}
		}
	}  
	
	void PlayerDie(){
		Debug.Log("player Die!!");
		
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("BODY");
		
		foreach(GameObject monster in monsters){
			
			// Monsters that handle OnPlayerDie, such as MonsterCtrlhard, destroy themselves.
			monster.SendMessage("OnPlayerDie", SendMessageOptions.DontRequireReceiver);
		}

		gameMgr.isGameOver = true;

		canvase.SetActive (true);
		
	}

	void Expbarrel(){
		
		// Barrel damage shrinks by 2 per BARRELAREALV level: level 3 takes 14.
		hp = hp -(20-2*PlayerPrefs.GetInt("BARRELAREALV"));
		
		imgHpbar1.fillAmount = (float)hp / initHP ;
		imgHpbar2.fillAmount = (float)hp / initHP ;

		if(hp <= 0){
			
			PlayerDie();
		}
		
		Debug.Log("Player HP = " + hp.ToString());
	}

	void Killtext(){

		killtext.text = "Killcount = " + killcount.ToString();

	}
}
