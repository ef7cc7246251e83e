/*
 * Shakes the camera's local position in one of two modes, using originPosition as the rest point.
 * In NormalCam mode, LateUpdate jitters around the rest point while shake_intensity drains by
 * shake_decay each frame. In CinematicShake mode, the camera eases toward a child marker that
 * RandomFlyPos repositions every quarter second. createRef must run before that repeating call
 * starts, because RandomFlyPos moves that child.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CameraShake : MonoBehaviour {
   
    private Vector3 originPosition;
    public float shake_decay;
    public float shake_intensity;
    public CamMode CameraMode;
    private Transform GhostingPos;
    private bool Switch;

    public virtual void Start()
    {
        createRef();
        originPosition = transform.localPosition;
        InvokeRepeating("RandomFlyPos", 0, 0.25f);
    }

    public virtual void createRef()
    {
        GameObject a = new GameObject("Menate");
        a.transform.parent = transform;
        GhostingPos = a.transform;
    }

    public virtual void LateUpdate()
    {
        if (CameraMode == CamMode.NormalCam)
            if ( shake_intensity > 0){
                transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
                // Shake drains 0.03 by 0.002, giving about 15 shaking frames; ShakeHeavy drains
                // 0.7 by 0.02, giving about 35.
                shake_intensity -= shake_decay;
            }
            else
                transform.localPosition = originPosition;

        if (CameraMode == CamMode.CinematicShake)
            if (Switch)
                transform.localPosition = Vector3.Lerp(transform.localPosition, (GhostingPos.localPosition), Time.deltaTime * shake_decay);
    }

    public virtual void Shake()
    {
        shake_intensity = 0.03f;
        shake_decay = 0.002f;
        CameraMode = CamMode.NormalCam;
    }

    public virtual void ShakeHeavy()
    {
        shake_intensity = 0.7f;
        shake_decay = 0.02f;
        CameraMode = CamMode.NormalCam;
    }

    public virtual void RandomFlyPos()
    {
        GhostingPos.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
        Switch = true;
    }

    public virtual void Main()
    {
    }

}
