using UnityEngine;

[System.Serializable]
public class GameSpeed : MonoBehaviour
{
	
	public float Timer =1;
	
	public virtual void ChangeTimer (float MIAO)
	{
		
		Timer = MIAO;
		
	}

	public virtual void Update ()
	{
		
		Time.timeScale = Timer;
	
	}
}
