using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Runs monster and barrel spawning, shows resource counts and the level, and shows the win or lose
/// board when the game ends.
/// </summary>
public class GameMgr : MonoBehaviour
{
    //stage alter
    public Transform[] points;
    //harstage alter
    public Transform[] brpoints;
    //monster prefabs
    public GameObject monsterPrefab;
    //barrel prefabs
    public GameObject BarrelPrefab;

    public GameObject resume;
    //gameover alter
    public GameObject gameover;
    public GameObject pause;
    //gameover,gamewin bool
    public bool isGameOver = false;
    public bool isGameWin = false;
    //UI research part
    public Text plastice;
    public Text glasse;
    public Text toolkite;
    public Text steeel;
    public Text gunpowdere;
    public Text foode;
    public Text winlose;
    public Text LV;

    /// <summary>
    /// The base monster spawn interval, before it is adjusted by LV and HARD.
    /// </summary>
    private float createTime = 6.2f;
    //barrel create
    private float createBrTime = 30f;
    private int maxMonster = 9;// number
    private int maxBarrel = 1;// number

    void Start()
    {
        //for pause
        PlayerPrefs.SetInt("PAUSE", 0);

        //point param input
        points = GameObject.Find("SpawnPoint").GetComponentsInChildren<Transform>();
        // is point
        if (points.Length > 0)
        {
            //Monster create loop
            StartCoroutine(this.CreateMonster());
        }

        brpoints = GameObject.Find("BrSpawnPoint").GetComponentsInChildren<Transform>();
        // is point
        if (brpoints.Length > 0)
        {
            //Barrel create loop
            StartCoroutine(this.CreateBarrel());
        }

        //gameover alter un active
        gameover.SetActive(false);
        pause.SetActive(true);
    }
    public void Update()
    {
        //update all UI
        Plastic();
        Glass();
        Toolkit();
        Steel();
        Gunpowder();
        Food();
        Lv();

        // android back key
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            //exit
            Application.Quit();
        }

    }


    //monster create nemerate function
    IEnumerator CreateMonster()
    {
        //gameover,gamewin is false game elapse
        while (!isGameOver && !isGameWin)
        {
            //monster count
            int monsterCount = GameObject.FindGameObjectsWithTag("BODY").Length;

            // The monster cap rises by one per LV, so level 3 allows up to 12 monsters.
            if (monsterCount < maxMonster + PlayerPrefs.GetInt("LV"))
            {
                //wait until next monster create
                yield return new WaitForSeconds(createTime - 0.17f * PlayerPrefs.GetInt("LV")
                    + 0.025f * PlayerPrefs.GetInt("HARD") * PlayerPrefs.GetInt("LV"));

                //monster create part
                //picking monster point
                int idx = Random.Range(1, points.Length);
                //monster create

                //stage monster create
                Instantiate(monsterPrefab, points[idx].position, points[idx].rotation);
            }
            else
            {
                //wait until next monster create
                yield return null;
            }
        }

        //game win check
        if (isGameWin)
        {
            //pause setting
            PlayerPrefs.SetInt("PAUSE", 1);
            //gameover board alter active
            gameover.SetActive(true);
            resume.SetActive(false);
            pause.SetActive(false);
            // This runs once, after the loop has ended, so it does not slow a spawn loop that is
            // still running.
            createTime = 1000f;
            //text change
            winlose.text = "WIN";
            //slower
            Time.timeScale = 0.001f;
        }
        //game over check
        if (isGameOver)
        {
            //pause setting
            PlayerPrefs.SetInt("PAUSE", 1);
            //gameover board alter active
            gameover.SetActive(true);
            resume.SetActive(false);
            pause.SetActive(false);
            createTime = 1000f;
            //text change
            winlose.text = "LOSE";
            //slower
            Time.timeScale = 0.001f;
        }
    }

    //barrel create nemerate function
    IEnumerator CreateBarrel()
    {
        //gameover,gamewin is false game elapse
        while (!isGameWin && !isGameOver)
        {
            //barrel count
            int barrelCount = GameObject.FindGameObjectsWithTag("BARREL").Length;

            // Each BARRELAREALV level adds one barrel slot and cuts 2 s from the 30 s spawn wait.
            if (barrelCount < maxBarrel + PlayerPrefs.GetInt("BARRELAREALV"))
            {
                //wait until next barrel create
                yield return new WaitForSeconds(createBrTime - 2f*PlayerPrefs.GetInt("BARRELAREALV"));

                //barrel create part
                //picking barrel point
                int idx = Random.Range(1, brpoints.Length);
                //stage Barrel create
                Instantiate(BarrelPrefab, brpoints[idx].position, brpoints[idx].rotation);
            }
            else
            {
                //wait until next barrel create
                yield return null;
            }
            //game win check
            if (isGameWin)
            {
                PlayerPrefs.SetInt("PAUSE", 1);
                createTime = 1000f;
            }
            // The wait uses the monster interval createTime, so barrels are also paced by the
            // monster spawn time between checks.
            yield return new WaitForSeconds(createTime);
        }
        //game over check
        if (isGameOver)
        {
            //pause setting
            PlayerPrefs.SetInt("PAUSE", 1);
            createTime = 1000f;
        }
    }

    public void Plastic()
    {
        // Resource counts are read as floats from PlayerPrefs and rebuilt every frame in Update.
        plastice.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYPLASTIC") + "</Color>";

    }

    public void Glass()
    {
        glasse.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYGLASS") + "</Color>";

    }

    public void Toolkit()
    {
        toolkite.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYTOOLKIT") + "</Color>";

    }

    public void Steel()
    {
        steeel.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYSTEEL") + "</Color>";

    }

    public void Gunpowder()
    {
        gunpowdere.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYGUNPOWDER") + "</Color>";

    }

    public void Food()
    {
        foode.text = "<color=#ff0000>" + PlayerPrefs.GetFloat("PLYFOOD") + "</Color>";

    }

    public void Lv()
    {
        LV.text = "<color=#ff0000>LV : " + PlayerPrefs.GetInt("LV") + "</Color>";

    }

}
