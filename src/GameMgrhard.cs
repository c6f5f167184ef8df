using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Monster spawner for the "SpawnPointback" points, with a slower base interval than GameMgr and no
/// UI.
/// </summary>
public class GameMgrhard : MonoBehaviour
{
    //dead monster point
    public Transform[] points;
    
    //monster prefabs
    public GameObject monsterPrefab;
    public bool isGameOver = false;
    public bool isGameWin = false;
    //dead monster create time
    private float createTime = 12.4f;
    //dead monster max number
    private int maxMonster = 9;

    // Use this for initialization
    void Start()
    {
        //for pause
        PlayerPrefs.SetInt("PAUSE", 0);

        //spawnpoint float
        points = GameObject.Find("SpawnPointback").GetComponentsInChildren<Transform>();
        //point is one or more
        if (points.Length > 0)
        {
            //monster create loop
            StartCoroutine(this.CreateMonster());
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

            // The cap rises by one per LV, as in GameMgr.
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
            // On either result it only sets PAUSE to 1; this class shows no end board.
            PlayerPrefs.SetInt("PAUSE", 1);
            createTime = 1000f;
        }
        //game over check
        if (isGameOver)
        {
            //pause setting
            PlayerPrefs.SetInt("PAUSE", 1);
            createTime = 1000f;
        }
    }
}
