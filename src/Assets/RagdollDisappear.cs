/*
 * Destroys its GameObject lifeTime seconds after being enabled; re-enabling restarts the count.
 */
using UnityEngine;

[System.Serializable]
public class RagdollDisappear : MonoBehaviour {

public float lifeTime = 0.1f;

private float spawnTime;
public void OnEnable(){
	spawnTime = Time.time;
}

public void Update () {
	if(Time.time > spawnTime + lifeTime)
		Destroy (this.gameObject);
}
}
