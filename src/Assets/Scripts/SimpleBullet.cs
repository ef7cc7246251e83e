/*
 * Moves the object forward each frame and destroys it once its lifetime passes or its remaining
 * distance runs out.
 */
using UnityEngine;

[System.Serializable]
public class SimpleBullet : MonoBehaviour
{
    public float speed = 10;

    public float lifeTime = 0.5f;
    
    public float dist = 10000 ;

    public string bullettag ;
    
    private float spawnTime;

    private Transform tr;

    public virtual void OnEnable()
    {
        tr = this.transform;
        spawnTime = Time.time;
    }

    public virtual void Update()
    {
        tr.position = tr.position + tr.forward * speed * Time.deltaTime;
        dist = dist - (speed*Time.deltaTime) ;

        // With speed 10 and lifeTime 0.5, the timeout comes after about 5 units, so dist only
        // matters when it is set lower.
        if (Time.time > spawnTime + lifeTime | dist < 0)
        {
            Destroy(this.gameObject);
        }
    }
    public virtual void Main(){}
}
