using UnityEngine;

/// <summary>
/// Barrel that picks a random texture on start and explodes on the first hit, sending "Expbarrel"
/// to every object tagged BODY or Player.
/// </summary>
public class BarrelCtrl : MonoBehaviour
{
    public GameObject ExpEffect;//part connect
    private Transform tr;
    private int hitCount = 0;
    public Texture[] textures;

 
    // Use this for initialization
    void Start()
    {
        tr = GetComponent<Transform>();//get object place value
        //do random picking texture
        int idx = Random.Range(0, textures.Length);
        //random change texture
        GetComponentInChildren<MeshRenderer>().material.mainTexture = textures[idx];
     
    }

    void OnDamage()
    {
        //check object hindrance (hit count, human hit barrel is die)
        if(++hitCount >= 1) {
            ExpBarrel();
        }
        
    }

    void ExpBarrel()
    {
        //barrel explode effect
        Instantiate(ExpEffect, tr.position, Quaternion.identity);

        //find all human collider
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("BODY");
        foreach (GameObject o in monsters)
        {
            // DontRequireReceiver lets tagged objects without an Expbarrel method be skipped
            // without an error.
            o.SendMessage("Expbarrel", SendMessageOptions.DontRequireReceiver);
        }

        //find all human barricate collider
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject o in players)
        {
            o.SendMessage("Expbarrel", SendMessageOptions.DontRequireReceiver);
        }

        //destroy barrel effect when explode
        Destroy(this.gameObject, 0.0001f);
    }
}
