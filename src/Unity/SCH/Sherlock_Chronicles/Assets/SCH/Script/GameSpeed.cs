/*
 * Copies Timer into Time.timeScale every frame; ChangeTimer sets the global speed.
 */
using UnityEngine;

[System.Serializable]
public class GameSpeed : MonoBehaviour
{
	
	public float Timer =1;
	
	public virtual void ChangeTimer (float speed)
	{
		
		Timer = speed;
		
	}

	public virtual void Update ()
	{
		
		Time.timeScale = Timer;
	
	}
}
