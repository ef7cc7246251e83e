/*
 * Bobs an object up and down. While Bobling is set, Update moves its world y by 0.0009 per frame,
 * up or down depending on BOB. Main starts calling Boby every 0.6 seconds to flip BOB, so the
 * object rises and sinks in turns. Shake instead lifts the local y by 0.0025 every frame. Both
 * steps are per frame and are not scaled by time.
 */
using UnityEngine;

[System.Serializable]
public class DialogBobling : MonoBehaviour
{
    public bool Bobling = false;
    public bool Shake = false;
    bool BOB = false;
    float LastPost;

    public virtual void Start()
    {
        LastPost = transform.position.y;
        Vector3 pos = transform.position;
        pos.y = LastPost;
        transform.position = pos;
    }

    public virtual void Boby()
    {
        BOB = !BOB;
    }

    public virtual void Update()
    {
        if (Bobling)
            if (BOB)
            {
                Vector3 pos = transform.position;
                pos.y = (transform.position.y + 0.0009f);
                transform.position = pos;
            }
            else
            {
                Vector3 pos = transform.position;
                pos.y = (transform.position.y - 0.0009f);
                transform.position = pos;
            }

        if (Shake)
        {
            Vector3 localPos = transform.localPosition;
            localPos.y = (transform.localPosition.y + 0.0025f);
            transform.localPosition = localPos;
        }
    }

    public virtual void Main()
    {
        InvokeRepeating("Boby", 0.6f, 0.6f);
    }
}
