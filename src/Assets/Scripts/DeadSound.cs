/*
 * Plays a random clip from dieSound once, as soon as the object starts, on its AudioSource.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable()]
public class DeadSound : MonoBehaviour
{
    public AudioClip[] dieSound;

    public virtual void Start()
    {
        // The dieSound array must be non-empty and an AudioSource must be attached.
        GetComponent<AudioSource>().clip = dieSound[Random.Range(0, dieSound.Length)];
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
