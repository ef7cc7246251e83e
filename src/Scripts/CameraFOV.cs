using UnityEngine;



[System.Serializable]
 public class CameraFOV : MonoBehaviour {

//To Manipulate Only this Camera
	public Camera Cam;
	
	//target FOV
	public float fov = 60;
	
	//fov changing speed
	public float Speed = 2.4f;
	
	//FOV changing activator
	public bool Activated;
	
	//Once we change FOV, this will control whether we are going to increase or decrase FOV
	private bool Increase;
	
	

		
	public virtual void Start (){
	}
	
	public virtual void Update (){
					
		if (Activated)
		{
		Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, fov, Time.deltaTime * Speed);
			if(!(Cam.fieldOfView < fov - 0.1f) && Increase == true)
				Activated = false;
			
			if(!(Cam.fieldOfView > fov + 0.1f) && Increase == false)
				Activated = false;
		}
	}

		
		public virtual void FOVActivatedSmooth(bool aktif)
		{
			Activated = aktif;	
		}
		public virtual void FOVActivatedInstant()
		{
			Cam.fieldOfView = fov;
		}
	public virtual void FOVdataChange(float fova)
		{	
			fov = fova;
			if(!(Cam.fieldOfView <= fov))
			Increase = false;
			
			if(!(Cam.fieldOfView >= fov))
			Increase = true;
		}
		
	public virtual void Main (){
	}
}
