using UnityEngine;

[System.Serializable]
public class RicochetManager : MonoBehaviour {

	public string[] TargetTagsForBlood = new string[]{"Enemy","Friend"};
	public string[] TargetTagsForMetal = new string[]{"Metal"};
	public string[] TargetTagsForDefault = new string[]{"Untagged"};
	public string[] TargetTagsForElectric = new string[]{"Electric"};	
	public GameObject BloodhitParticles;
	public GameObject SparkhitParticles;
	public GameObject EletrichitParticles;
	public GameObject DefaulthitParticles;

	public virtual void Hitit (RaycastHit hit) {

		foreach (var t in TargetTagsForBlood)
		if (hit.collider != null && hit.collider.tag == t)
		{
		var ImpactedBlood = Instantiate(BloodhitParticles) as GameObject;
		ImpactedBlood.transform.position = hit.point; //assign positon from raycast hit
		ImpactedBlood.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal); //Same rotation of the hit Surface
		}				
		
		foreach (var t in TargetTagsForMetal)
		if (hit.collider != null && hit.collider.tag == t)
		{
		var ImpactedMetal = Instantiate(SparkhitParticles) as GameObject;
		ImpactedMetal.transform.position = hit.point; //assign positon from raycast hit
		ImpactedMetal.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal); //Same rotation of the hit Surface // if you want point to the player than use -
		var randomrotation = Random.Range (-360,360);
		ImpactedMetal.transform.Rotate(0,randomrotation,0);
		ImpactedMetal.transform.parent = hit.collider.transform; // assign the asset to the object which we hitted
		}
 
		foreach (var t in TargetTagsForElectric)		
		if (hit.collider != null && hit.collider.tag == t)
		{
		var ImpactedElectric = Instantiate(EletrichitParticles) as GameObject;
		ImpactedElectric.transform.position = hit.point; //assign positon from raycast hit
		ImpactedElectric.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal); //Same rotation of the hit Surface // if you want point to the player than use -
		ImpactedElectric.transform.parent = hit.collider.transform; // assign the asset to the object which we hitted
		}
		
		foreach (var t in TargetTagsForDefault)
		if (hit.collider != null && hit.collider.tag == t)
		{
		var ImpactedDefault = Instantiate(DefaulthitParticles) as GameObject;
		ImpactedDefault.transform.position = hit.point; //assign positon from raycast hit
		ImpactedDefault.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal); //Same rotation of the hit Surface // if you want point to the player than use -
		ImpactedDefault.transform.parent = hit.collider.transform; // assign the asset to the object which we hitted
		}	
	}

	public virtual void Main(){}
}
