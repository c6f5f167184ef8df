using UnityEngine;

/// <summary>
/// Bullet that is launched once along its forward axis by a single force impulse in Start.
/// </summary>
public class BulletCtrl : MonoBehaviour
{
    //bullet speee
    public float Speed = 1000.0f;
    //bullet damage
    public int damage = 10;

    // Use this for initialization
    void Start()
    {
        //move bullet forward axis
        GetComponent<Rigidbody>().AddForce(transform.forward * Speed);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
