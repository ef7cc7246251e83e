/*
 * Moves a helicopter toward randomly chosen targets in two areas, and periodically switches
 * between them. Move runs once per call: after DelayBeforeStart it picks a target from the active
 * area, plays a steering animation and sends "DoAction" to the target. It then advances the shared
 * move counter in Transitioning, and that counter decides when TransSwitch flips AreaUse to a
 * transition state.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

[System.Serializable]
public class HelicopterMovement : MonoBehaviour {

public bool OnStartActive;
public GameObject Helicopter;
public string SteerLeftAnimation;
public string SteerRightAnimation;
public float DelayBeforeStart = 3;
public trans Transitioning;
public GameObject[] AreaA;
public GameObject[] AreaB;
public UseArea AreaUse;

public UnityEvent TransitionTriggered;

 private Vector3 relativePoint;
 private GameObject Destination;
 private bool sw;

public void Start(){
if(OnStartActive)
StartCoroutine(Move());
}

public IEnumerator Move(){
yield return new WaitForSeconds (DelayBeforeStart);
if(AreaUse==UseArea.UseAreaA){
// Random.Range with int bounds excludes the upper bound, so every element can be picked; an empty
// array still makes index 0 out of range.
Destination = AreaA[Random.Range(0,AreaA.Length)];
relativePoint = Helicopter.transform.InverseTransformPoint(Destination.transform.position);
// The target is in the helicopter's local space, so the sign of x says which side it lies on; x
// exactly 0 takes this first branch.
if(relativePoint.x>=0){
if(!string.IsNullOrEmpty(SteerLeftAnimation))
Helicopter.GetComponent<Animation>().CrossFade(SteerLeftAnimation);
}
else if(relativePoint.x<=0){
if(!string.IsNullOrEmpty(SteerRightAnimation))
Helicopter.GetComponent<Animation>().CrossFade(SteerRightAnimation);
}

		Destination.SendMessage("DoAction");
}
if(AreaUse==UseArea.UseAreaB){
Destination = AreaB[Random.Range(0,AreaB.Length)];
relativePoint = Helicopter.transform.InverseTransformPoint(Destination.transform.position);
if(relativePoint.x>=0){
if(!string.IsNullOrEmpty(SteerLeftAnimation))
Helicopter.GetComponent<Animation>().CrossFade(SteerLeftAnimation);
}
else if(relativePoint.x<=0){
if(!string.IsNullOrEmpty(SteerRightAnimation))
Helicopter.GetComponent<Animation>().CrossFade(SteerRightAnimation);
}
Destination.SendMessage("DoAction");
}
// Transition objects are only triggered while AreaUse holds one of the two transition states.
if(Transitioning.AllowTrans){
if(AreaUse==UseArea.OnTransitionAtoB){
Transitioning.TransitionAB.SendMessage("DoAction");
TransitionTriggered.Invoke();
}
if(AreaUse==UseArea.OnTransitionBtoA){
Transitioning.TransitionBA.SendMessage("DoAction");
TransitionTriggered.Invoke();
}
}
// With HowManyMoveBeforeTrans at 2, the counter goes 0, 1, 2, and the switch happens on the third
// call.
if(Transitioning.num==Transitioning.HowManyMoveBeforeTrans){
TransSwitch();
Transitioning.num=0;
}
else
Transitioning.num++;
}

/// <summary>
/// Codes 1 to 4 map to the four states; any other value leaves AreaUse unchanged.
/// </summary>
public void ChangePosition(int area){
if(area==1)
AreaUse=UseArea.UseAreaA;
if(area==2)
AreaUse=UseArea.UseAreaB;
if(area==3)
AreaUse=UseArea.OnTransitionAtoB;
if(area==4)
AreaUse=UseArea.OnTransitionBtoA;
}
/// <summary>
/// sw starts false, so the first call selects A-to-B, and later calls alternate.
/// </summary>
public void TransSwitch(){
 // Toggle the boolean.
    sw = !sw;
 
    // Make sure the state has been set.
    if(sw){
    AreaUse=UseArea.OnTransitionAtoB;
    Debug.Log("toB");
    }
    else
    {
    AreaUse=UseArea.OnTransitionBtoA;
    Debug.Log("toA");
    }
}
}
