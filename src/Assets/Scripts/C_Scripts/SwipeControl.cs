/*
 * Turns touch swipes into SendMessage calls, each direction sending its own method name to its own
 * target object. StyleA tracks start and end points across all touches, StyleB only the first
 * touch, and a swipe counts when its travel on an axis exceeds MinTouchDistance pixels. Each
 * trigger sent starts Safety, which blocks input for 0.5 seconds. StatusOn and StatusOff switch
 * detection, and StatusOff also keeps it off after a pending Safety ends.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SwipeControl : MonoBehaviour {

	public bool OnStartPlay = false;
    public GameObject AffectedObjectL;
    public string TriggerLeft ; //empty = trigger do-nothing
    public GameObject AffectedObjectR;
    public string TriggerRight ; //empty = trigger do-nothing
    public GameObject AffectedObjectU;
    public string TriggerUp ; //empty = trigger do-nothing
    public GameObject AffectedObjectD;
    public string TriggerDown ; //empty = trigger do-nothing
    public float MinTouchDistance = 80; //pixel
    public SwipeStyle StyleOfTouch = SwipeStyle.StyleA;
    private Vector2 fp;   // First touch position
    private Vector2 lp;   // Last touch position
    private Vector2 startPos;
    private bool Status; //on-off
    /// <summary>
    /// Set by StatusOff so Safety does not turn detection back on.
    /// </summary>
    private bool SwitchedOff; //StatusOff until StatusOn
	
public void Start () {
		// Detection starts off unless OnStartPlay is set; StatusOn enables it later.
		if (OnStartPlay == true)
						Status = true;

	}
		
public void Update () {

		if (Status == true) {

				if (StyleOfTouch == SwipeStyle.StyleA) {

						// All touches share fp and lp, so with several fingers the last one to
						// begin or move overwrites the others' points.
						foreach (Touch touch in Input.touches) {

								if (touch.phase == TouchPhase.Began) {
										fp = touch.position;
										lp = touch.position;
								} 
								if (touch.phase == TouchPhase.Moved) {
										lp = touch.position;
								}
							if (touch.phase == TouchPhase.Ended) {
							// Horizontal tests come first, so a diagonal past the threshold on
							// both axes counts as left or right. Example: fp (500,300) and lp
							// (380,250) with threshold 80 give 120 > 80, a left swipe.
							if (fp.x - lp.x > MinTouchDistance) {
											if (!string.IsNullOrEmpty (TriggerLeft)) {
										StartCoroutine(Safety ());
												AffectedObjectL.SendMessage (TriggerLeft, SendMessageOptions.DontRequireReceiver);
											}
										}
							else if (fp.x - lp.x < -MinTouchDistance) {
											if (!string.IsNullOrEmpty (TriggerRight)) {
										StartCoroutine(Safety ());
												AffectedObjectR.SendMessage (TriggerRight, SendMessageOptions.DontRequireReceiver);
											}
										}
							else if (fp.y - lp.y < -MinTouchDistance) {
											// Reached when lp.y ends more than MinTouchDistance
											// above fp.y, since touch y grows upward.
											if (!string.IsNullOrEmpty (TriggerUp)) {
										StartCoroutine(Safety ());
												AffectedObjectU.SendMessage (TriggerUp, SendMessageOptions.DontRequireReceiver);
											}
										}
							else if (fp.y - lp.y > MinTouchDistance) {
											if (!string.IsNullOrEmpty (TriggerDown)) {
										StartCoroutine(Safety ());
												AffectedObjectD.SendMessage (TriggerDown, SendMessageOptions.DontRequireReceiver);
											}
										}
							}
						}
		}
				
		//------------------------------------------------------------
		
				if (StyleOfTouch == SwipeStyle.StyleB) {


						if (Input.touchCount > 0) {
								Touch touch = Input.touches [0];    
								switch (touch.phase) {
								case TouchPhase.Began:
										startPos = touch.position;
										break;
								case TouchPhase.Ended:
										float swipeDistVertical = (new Vector3 (0, touch.position.y, 0) - new Vector3 (0, startPos.y, 0)).magnitude;
										// Vertical is tested first and horizontal only when
										// vertical travel stayed within the threshold, so here
										// vertical wins diagonals.
										if (swipeDistVertical > MinTouchDistance) {
												float swipeValue = Mathf.Sign (touch.position.y - startPos.y);
												if (swipeValue > 0){ //up swipe
														if (!string.IsNullOrEmpty (TriggerUp)) {
														StartCoroutine(Safety ());
														AffectedObjectU.SendMessage (TriggerUp, SendMessageOptions.DontRequireReceiver);
												}
												} else if (swipeValue < 0){ //bottom swipe
														if (!string.IsNullOrEmpty (TriggerDown)) {
														StartCoroutine(Safety ());
														AffectedObjectD.SendMessage (TriggerDown, SendMessageOptions.DontRequireReceiver);
												}
												}
										}
										float swipeDistHorizontal = (new Vector3 (touch.position.x, 0, 0) - new Vector3 (startPos.x, 0, 0)).magnitude;
										if (swipeDistHorizontal > MinTouchDistance && swipeDistVertical <= MinTouchDistance) {
												float swipeValue = Mathf.Sign (touch.position.x - startPos.x);
												if (swipeValue > 0){ //right swipe
														if (!string.IsNullOrEmpty (TriggerRight)) {
														StartCoroutine(Safety ());
														AffectedObjectR.SendMessage (TriggerRight, SendMessageOptions.DontRequireReceiver);
												}
												}
												else if (swipeValue < 0){ //left swipe
														if (!string.IsNullOrEmpty (TriggerLeft)) {
														StartCoroutine(Safety ());
														AffectedObjectL.SendMessage (TriggerLeft, SendMessageOptions.DontRequireReceiver);
												}
												}
										}
										break;
								}
						}
				
						}
		}


	}







public void StatusOn () {

		Status = true;
		SwitchedOff = false;
		
	}
	
public void StatusOff () {

		Status = false;
		SwitchedOff = true;
		
	}

/// <summary>
/// Blocks detection for 0.5 seconds after a trigger so one swipe cannot fire again; afterwards
/// detection returns unless StatusOff was called meanwhile.
/// </summary>
public IEnumerator Safety () {
		Status = false;
		yield return new WaitForSeconds (0.5f);
		Status = !SwitchedOff;
	}
}
