/*
 * A fly camera. Holding the right mouse button turns heading and pitch by the mouse axes times
 * sensitivity, and the Horizontal and Vertical axes move along the camera's right and forward.
 * Heading and pitch are kept in fields, seeded from the current rotation, and reapplied together
 * on each change.
 */
using UnityEngine;

public class FreeRoamCamera : MonoBehaviour {
    public float sensitivityX;
    public float sensitivityY;
    public float mHdg;
    public float mPitch;

    public FreeRoamCamera() {
        sensitivityX = 8.0f;
        sensitivityY = 8.0f;
    }
	
	// Use this for initialization
	void Awake () {
        mPitch = transform.eulerAngles.x;
        mHdg = transform.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
        float camX = Input.GetAxis("Mouse X") * sensitivityX;
        float camY = Input.GetAxis("Mouse Y") * sensitivityY;

        // The movement is per frame, not scaled by deltaTime, so a full axis at 60 fps gives 12
        // units a second.
        float strafe = Input.GetAxis("Horizontal") * 0.2f;
        float forward = Input.GetAxis("Vertical") * 0.2f;

        if(Input.GetMouseButton(1)) {
            ChangeHeading(camX);
            // Positive X rotation tilts down in Unity, so negating the value makes moving the
            // mouse up look up.
            ChangePitch(-camY);
        }

        Strafe(strafe);
        MoveForwards(forward);
	}

    public void MoveForwards(float aVal) {
        Vector3 forward = transform.forward;

        forward.Normalize();

        transform.position = transform.position + aVal * forward;
    }

    public void Strafe(float aVal) {
        transform.position = transform.position + aVal * transform.right;
    }

    public void ChangeHeading(float aVal){
        mHdg = mHdg + aVal;

        WrapAngle(ref mHdg);

        transform.localEulerAngles = new Vector3(mPitch, mHdg, 0.0f);
    }

    public void ChangePitch(float aVal){
        mPitch = mPitch + aVal;

        WrapAngle(ref mPitch);

        transform.localEulerAngles = new Vector3(mPitch, mHdg, 0.0f);
    }

    /// <summary>
    /// Corrects by only one turn per call, so 365 becomes 5 while values between -360 and 360 stay
    /// unchanged.
    /// </summary>
    public void WrapAngle(ref float angle) {
        if(angle < -360)
            angle += 360;
        if(angle > 360)
            angle -= 360;
    }
}
