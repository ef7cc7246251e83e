/*
 * Moves an actor along one local axis as the player taps. Each OnMouseUp pushes a hidden target
 * further in the negative direction, and the target drifts back toward zero over time. LateUpdate
 * eases the actor toward that target while playing the run animation and cycling a tap-hint
 * texture.
 */
using UnityEngine;

[System.Serializable]
public class GUItexturer
{
	public GUITexture GUItaptexture;
	public Texture2D[] GUI2d;
	[Range(0, 5)]
	public float speedchange = 1.0f;

	public GUItexturer()
	{
		speedchange = 1f;
		return;
	}
}

[System.Serializable]
public class TapRun : MonoBehaviour
{

	public bool OnStartPlay;
	public GameObject Actor;
	public string RunAnimation;
	public float Offset;
	public Axis RunAxis;
	public GUItexturer GUItap;
	public float AmountMax = -1.0f;
	[Range(0, 10)]
	public float AmountToAdd = 0.135f;

	private float AmountMaxHid;
	private bool Activated;
	private float frameIndex;

	public TapRun()
	{
		AmountMax = -1.0f;
		AmountToAdd = 0.135f;
		return;
	}

	public virtual void  Start()
	{
		AmountMaxHid = AmountMax;
		GUItap.GUItaptexture.GetComponent<GUITexture>().enabled = false;
		if (OnStartPlay)
		{
			ActivateTap(true);
		}
		return;
	}

	public virtual void  LateUpdate()
	{
		if (Activated)
		{
			if (Actor != null)
			{
				Actor.GetComponent<Animation>().CrossFade(RunAnimation);
				// The target is kept between AmountMax and 0. With the defaults of -1 and 0.135,
				// about eight taps reach the limit, and the +0.7 per second drift takes about 1.4
				// seconds to return from -1 to 0.
				AmountMaxHid = Mathf.Clamp(AmountMaxHid, AmountMax, 0);
				AmountMaxHid += 0.7f * Time.deltaTime;
				if (RunAxis == Axis.AxisZ)
				{
					// Each frame the axis moves 5% of the way toward the target, and then Offset
					// is added on top.
					float value = Mathf.Lerp(Actor.transform.localPosition.z, AmountMaxHid, 0.05f) + Offset;
					Vector3 localPos = Actor.transform.localPosition;
					localPos.z = value;
					Actor.transform.localPosition = localPos;
				}
				if (RunAxis == Axis.AxisY)
				{
					float value = Mathf.Lerp(Actor.transform.localPosition.y, AmountMaxHid, 0.05f) + Offset;
					Vector3 localPos = Actor.transform.localPosition;
					localPos.y = value;
					Actor.transform.localPosition = localPos;
				}
				if (RunAxis == Axis.AxisX)
				{
					float value = Mathf.Lerp(Actor.transform.localPosition.x, AmountMaxHid, 0.05f) + Offset;
					Vector3 localPos = Actor.transform.localPosition;
					localPos.x = value;
					Actor.transform.localPosition = localPos;
				}
			}
			else
			{
				GUItap.GUItaptexture.GetComponent<GUITexture>().enabled = false;
			}
			if (GUItap.GUItaptexture.GetComponent<GUITexture>().enabled)
			{
				// frameIndex advances speedchange frames per second and wraps to 0 once it passes
				// Length-0.9. With four textures it wraps at 3.1, so the last frame shows only
				// briefly before the cast to int picks index 0.
				if (frameIndex < GUItap.GUI2d.Length - 0.9f)
				{
					frameIndex += GUItap.speedchange * Time.deltaTime;
				} else if (frameIndex >= GUItap.GUI2d.Length - 0.9f) {
					frameIndex = 0;
				}
				GUItap.GUItaptexture.GetComponent<GUITexture>().texture = GUItap.GUI2d[(int)frameIndex];
			}
		}
		return;
	}

	public virtual void  OnMouseUp()
	{
		if (Activated)
		{
			if (Actor != null)
			{
				AmountMaxHid = AmountMaxHid - AmountToAdd;
			}
		}
		return;
	}

	public virtual void ActivateTap( bool Stat )
	{
		GUItap.GUItaptexture.GetComponent<GUITexture>().enabled = Stat;
		Activated = Stat;
		return;
	}

	public virtual void  KILL()
	{
		Object.Destroy(this.gameObject);
		return;
	}

	public virtual void  Main()
	{
		return;
	}
}
