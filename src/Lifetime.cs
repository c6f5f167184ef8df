using UnityEngine;

/// <summary>
/// Destroys its object once a countdown reaches zero.
/// </summary>
public class Lifetime : MonoBehaviour
{
    public float lifeTime = 3.0f;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //delete main camera prefab explodetion line-dot
        lifeTime -= Time.deltaTime;

        if(lifeTime <= 0.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
