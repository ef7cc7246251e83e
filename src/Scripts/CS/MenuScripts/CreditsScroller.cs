/*
 * Scrolls a ScrollRect down to the bottom at a steady rate, then fires TriggeredEndScrolling once
 * and stops. Scrolling starts in Start when OnStartPlay is set, or when AllowScrollingStatus(true)
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class CreditsScroller : MonoBehaviour
{
	public bool OnStartPlay;
	public ScrollRect CreditsUI;
	public float SpeedOfScrolling = 0.1f;
	public UnityEvent TriggeredEndScrolling;

	private bool AllowScrolling;

	public virtual void  Start()
	{
		if (OnStartPlay)
		{
			AllowScrolling = true;
		}
		return;
	}

	public virtual void  Update()
	{
		if (AllowScrolling)
		{
			// With the default 0.1 per second, a full scroll from 1 (top) to 0 (bottom) takes 10
			// seconds.
			CreditsUI.verticalNormalizedPosition = CreditsUI.verticalNormalizedPosition - Time.deltaTime * SpeedOfScrolling;
			CreditsUI.verticalNormalizedPosition = Mathf.Clamp(CreditsUI.verticalNormalizedPosition, 0, 1.0f);
			if (CreditsUI.verticalNormalizedPosition <= 0)
			{
				TriggeredEndScrolling.Invoke();
				AllowScrolling = false;
			}
		}
		return;
	}

	public virtual void AllowScrollingStatus( bool allow )
	{
		AllowScrolling = allow;
		return;
	}

	public virtual void  Main()
	{
		return;
	}
}
