using UnityEngine;

[System.Serializable]
public class ActionKamen
{

	public bool DoAction; //Diaktifkan agar Action berjalan
	public bool SmoothTransitionAction; //Aktifkan agar Crossfade action berjalan
	public bool ItsPritetix;
	public bool PritetixRelax;
	public bool LookUsingSeqTransform;
	public string PreIdleAnimation; //Animasi sebelum karakter melakukan action
	public string PostIdleAnimation; //Animasi sesudah karakter melakukan action
	public string ActionAnimation; //Animasi aksi
	public string WalkAnimation; //Animasi Jalan
	public string RunAnimation; //Animasi Lari
	public bool LoopActionAnimation;
	public float WalkSpeed = 2.5f;
	public float RunSpeed = 5.0f;
	public float SpeedRotationLookTransform = 5.0f;
	
}



[System.Serializable]
public class MoveBehaviour
{
   public bool Walk; //Diaktifkan agar berjalan menuju Object Target
	public bool Run; //Diaktifkan agar berlari menuju Object Target
	public bool Instant; //Diaktifkan agar berpindah cepat menuju Object Target
	
	public bool FaceToTargetOnly = true;
	
	
}




[System.Serializable]
public class TriggerActionSequence
{
	public bool Trigger; //Aktifkan agar trigger berjalan
	public GameObject AffectedGameObject; //Object yang terpengaruhi trigger
	public string FunctionToCall; //Fungsi yang akan dipanggil ketika object mulai ditrigger
	public bool DisableUponTrigger; //Menonaktifkan proses trigger ketika sudah disentuh
	public bool DestroyUponTrigger; //Menghapus Object trigger ketika sudah disentuh
}
