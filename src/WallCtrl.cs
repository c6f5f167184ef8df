using UnityEngine;

public class WallCtrl : MonoBehaviour {
    
    //충돌 시 불꽃 프리팹
    public GameObject sparkEffect;
    
    /// <summary>
    /// Expects _params[0] to be the hit point as a Vector3.
    /// </summary>
    void OnDamage(object [] _params){
        //show debug message
        Debug.Log("hit");

        //param[0] - collision point
        //contact point
        Vector3 _pos = (Vector3)_params[0];

        //create spark effect
        GameObject spark = (GameObject)Instantiate(sparkEffect, _pos, Quaternion.identity);

        //destroy with playing time
        Destroy(spark, spark.GetComponent<ParticleSystem>().duration + 0.01f);
    }
}
