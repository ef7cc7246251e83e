/*
 * Scales incoming damage by this hitbox's multiplier and sends it up the parent chain. It can also
 * place a brief text popup where a raycast hit, and that popup shows the value stored by the
 * latest apply call.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HitboxDamage : MonoBehaviour {

public float Multiplier = 1.0f;
public bool ShowPopupHit = true;
public Transform SpawnPoint;
public GameObject PopupObject;
public float SpeedOffset = 0.15f;
public Vector3 SpawnOffset;

 private Vector3 screenPos;
 private GameObject CreatePopup;
 private float Damaged;
 private bool delay;

public void Start(){
if(SpawnPoint==null)
SpawnPoint = transform;
}

public void EnemyHitboxApplyDamage (float damage) {
// Damage 20 with Multiplier 1.5 stores and sends 30; DontRequireReceiver avoids an error if no
// parent handles the message.
Damaged = damage*Multiplier;
SendMessageUpwards("EnemyApplyDamage",Damaged,SendMessageOptions.DontRequireReceiver);
}
public void FriendHitboxApplyDamage (float damage) {
Damaged = damage*Multiplier;
SendMessageUpwards("FriendApplyDamage",Damaged,SendMessageOptions.DontRequireReceiver);
}
public IEnumerator HitMe (RaycastHit hit) {
if(ShowPopupHit){
if(delay==false){
CreatePopup = Instantiate(PopupObject, hit.point, PopupObject.transform.rotation) as GameObject;

// Viewport coordinates, since the popup is positioned as GUIText.
screenPos = Camera.main.WorldToViewportPoint(hit.point);
CreatePopup.transform.position = screenPos + SpawnOffset;

if(Multiplier>1){
(CreatePopup.GetComponent(typeof(GUIText)) as GUIText).text = "CRITICAL HIT";
(CreatePopup.GetComponent(typeof(GUIText)) as GUIText).material.color = Color.red;
}
else{
(CreatePopup.GetComponent(typeof(GUIText)) as GUIText).text = "-"+Damaged;
(CreatePopup.GetComponent(typeof(GUIText)) as GUIText).material.color = Color.white;
}
// Blocks further popups for 0.5 seconds while the coroutine waits.
delay=true;
yield return new WaitForSeconds (0.5f);
delay=false;
}
}

}
}
