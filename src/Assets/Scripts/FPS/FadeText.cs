/*
 * Fades a GUIText's alpha over time once fadeIn or fadeOut starts it. Update then moves alpha in
 * direction fadeDir at fadeSpeed per second.
 */
using UnityEngine;

[System.Serializable]
public class FadeText : MonoBehaviour
{
	public GUIText fadeOutText;
	public float fadeSpeed;
	float alpha;
	int fadeDir;

	public FadeText()
	{
		fadeSpeed = 0.3F;
		alpha = 1.0F;
		fadeDir = -1;
	}

    /// <summary>
    /// This stays 0 until fadeIn or fadeOut is called, so Update changes nothing before then; it is
    /// never reset afterward.
    /// </summary>
    int fadestate;

    public virtual void Update()
    {
        if (fadestate == 1)
        {
            alpha += (fadeDir * fadeSpeed * Time.deltaTime);
            // The clamp holds alpha in the range 0 to 1. At 0.3 per second, a full fade takes
            // about 3.3 seconds.
            alpha = Mathf.Clamp(alpha, 0, 1);
            Color color = fadeOutText.GetComponent<GUIText>().color;
            color.a = alpha;
            fadeOutText.GetComponent<GUIText>().color = color;
        }
    }

    public virtual void fadeIn()
    {
        // This starts fully opaque and counts down to transparent.
        alpha = 1;
        fadestate = 1;
        fadeDir = -1;
    }

    public virtual void fadeOut()
    {
        alpha = 0;
        fadestate = 1;
        fadeDir = 1;
    }

    public virtual void Start()
    {

    }

    public virtual void Main()
    {

    }
}
