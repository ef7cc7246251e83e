using UnityEngine;

[System.Serializable]
public class ButtonTrigger : MonoBehaviour {

	public GameObject AffectedGameObject; //the target of the trigger
	public string ScriptToTrigger; //what to do with the target
	

public void OnMouseUp() {
		
		AffectedGameObject.SendMessage(ScriptToTrigger, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

}
