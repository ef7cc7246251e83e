using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class Aiming : MonoBehaviour
{
	public HeadLookController LookController;
	public bool aiming;
	bool once;
	Vector3 nana;
	public Aiming() {
		once = true;
	}

	public virtual  void TargetData(Vector3 T)
	{
		nana = T;
	}

	public virtual  void LateUpdate()
	{
		if (!aiming)
		{
			LookController.enabled = false;
		}
		else
		{
			LookController.enabled = true;
			LookController.target = nana;
		}
	}

	public virtual  void Main()
	{
	}
}
