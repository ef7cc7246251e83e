using UnityEngine;
[System.Serializable]
public class RestartTrigger : MonoBehaviour {
	
	public bool RestartThisLevel = true;
	public bool Clickable = true; // for 'Run level and menu' purpose
	public string LoadLevelName;  // set the level to load when the level restarts
	public GameObject LoadingGUI;

public void OnMouseUp() {
				if (Clickable==true){
			
            if (LoadingGUI != null) 
		  LoadingGUI.SetActive(true);

			if(RestartThisLevel == true)
				Application.LoadLevel (Application.loadedLevel);
			else
				Application.LoadLevel (LoadLevelName);

		}

	}

public void Restart () { //for AIgunui's invoke
		if (LoadingGUI != null) 
						LoadingGUI.SetActive (true);

		if(RestartThisLevel == true)
			Application.LoadLevel (Application.loadedLevel);
		else
			Application.LoadLevel (LoadLevelName);

	}

}
