using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Matches GameMgr except that monster spawning uses the doubled interval and factors of
/// GameMgrhard.
/// </summary>
public class GameMgrhard0 : MonoBehaviour
{
    //stage barricade point
    public Transform[] points;
    //hard stage barrel point
    public Transform[] brpoints;
    //monster prefabs
    public GameObject monsterPrefab;
    //barrel prefabs
    public GameObject BarrelPrefab;

    public GameObject resume;
    //gameover alter
    public GameObject gameover;
    public GameObject pause;
    //gameover and gamewin verify
    public bool isGameOver = false;
    public bool isGameWin = false;
    //UI verify
    public Text plastice;
    public Text glasse;
    public Text toolkite;
    public Text steeel;
    public Text gunpowdere;
    public Text foode;
    public Text winlose;
    public Text LV;

    private float createTime = 12.4f;
    //barrel create time
    private float createBrTime = 30f;
    private int maxMonster = 9;// MONSTER MAX NUMBER
    private int maxBarrel = 1;// BARREL MAX NUMBER

    void Start()
    {
        //for puase
        PlayerPrefs.SetInt("PAUSE", 0);

        // The parent's own Transform is at index 0, so the length check passes whenever SpawnPoint
        // exists.
        points = GameObject.Find("SpawnPoint").GetComponentsInChildren<Transform>();
        // Is there more than one point
        if (points.Length > 0)
        {
            StartCoroutine(this.CreateMonster());
        }

        brpoints = GameObject.Find("BrSpawnPoint").GetComponentsInChildren<Transform>();
        // Is there more than one point
        if (brpoints.Length > 0)
        {
            StartCoroutine(this.CreateBarrel());
        }

        gameover.SetActive(false);
        pause.SetActive(true);
    }
    public void Update()
    {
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

            if (monsterCount < maxMonster + PlayerPrefs.GetInt("LV"))
            {
                //wait until next monster create
                yield return new WaitForSeconds(createTime - 0.34f * PlayerPrefs.GetInt("LV") +
                    0.05f * PlayerPrefs.GetInt("HARD") * PlayerPrefs.GetInt("LV"));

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
            PlayerPrefs.SetInt("PAUSE", 1);
            gameover.SetActive(true);
            resume.SetActive(false);
            pause.SetActive(false);
            createTime = 1000f;
            //text change
            winlose.text = "WIN";
            //slowed screen
            Time.timeScale = 0.001f;
        }
        //game over check
        if (isGameOver)
        {
            PlayerPrefs.SetInt("PAUSE", 1);
            gameover.SetActive(true);
            resume.SetActive(false);
            pause.SetActive(false);
            createTime = 1000f;
            //text change
            winlose.text = "LOSE";
            //slowed screen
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

            // Each BARRELAREALV level raises the barrel cap by one and cuts 2 s from the 30 s
            // spawn wait.
            if (barrelCount < maxBarrel + PlayerPrefs.GetInt("BARRELAREALV"))
            {
                //wait until next barrel create
                yield return new WaitForSeconds(createBrTime - 2f * PlayerPrefs.GetInt("BARRELAREALV"));

                //barrel create part
                //picking barrel point
                int idx = Random.Range(1, brpoints.Length);
                //hard barrel create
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
            // Barrel checks are also spaced by the monster interval createTime.
            yield return new WaitForSeconds(createTime);
        }
        //game over check
        if (isGameOver)
        {
            PlayerPrefs.SetInt("PAUSE", 1);
            createTime = 1000f;
        }
    }

    public void Plastic()
    {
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
