/*
 * Moves TargetActor to this object's transform and plays its legacy Animation clips along the way,
 * then plays an action clip, a post-idle clip, and finally sends a message to the next object.
 * Start copies MoveToPosition's flags because ReachedDestination and the Instant branch clear the
 * live ones; DoAction copies them back and sets ExecuteScript, which is the only thing that wakes
 * Update. Update moves the actor each frame until it reaches this position, then calls
 * ReachedDestination once, guarded by Reached. ReachedDestination starts PostAction and Triggerme,
 * and both wait for the length of the action clip.
 */
using UnityEngine;
using System.Collections;

public class Action_sequences : MonoBehaviour {
	/// <summary>
	/// When true, Start calls DoAction by itself a quarter second after the object starts.
	/// </summary>
	public bool OnStartPlay;
	public GameObject TargetActor;
	
	public ActionKamen ActionAnimation;
	public MoveBehaviour MoveToPosition;
	public TriggerActionSequence NextScript;
	
	public bool ShowEditorGizmos = true;
	
	/// <summary>
	/// ExecuteScript gates all of Update, ExecuteAnimation lets the PlayerAnimationData calls run
	/// only once per DoAction, and Reached stops ReachedDestination from firing twice.
	/// </summary>
	private bool ExecuteScript;
	private bool ExecuteAnimation;
	private bool Reached;
	
	/// <summary>
	/// These hold the movement flags as they were at Start, so DoAction can restore them after a
	/// run has cleared them.
	/// </summary>
	private bool RunTemp;
	private bool WalkTemp;
	private bool InstantTemp;
	private bool FaceToTargetOnlyTemp;
	
	IEnumerator Start () {
		RunTemp = MoveToPosition.Run;
		WalkTemp = MoveToPosition.Walk;
		InstantTemp = MoveToPosition.Instant;
		FaceToTargetOnlyTemp = MoveToPosition.FaceToTargetOnly;
		
		// With no post-idle clip set, the actor goes back to its pre-idle clip after the action.
		if(!string.IsNullOrEmpty(ActionAnimation.PreIdleAnimation) &&
			string.IsNullOrEmpty(ActionAnimation.PostIdleAnimation))
			ActionAnimation.PostIdleAnimation = ActionAnimation.PreIdleAnimation;
			
		if (OnStartPlay) {
			yield return new WaitForSeconds(0.25f);
			DoAction();
		}
	}
	
	/// <summary>
	/// Layers are reassigned every frame: pre-idle gets 1, walk, run, post-idle and a looping
	/// action get 2, and a one-shot action gets 3. In legacy Animation the higher layers win, so a
	/// one-shot action overrides movement and idle.
	/// </summary>
	void Update () {
		if (TargetActor != null && ExecuteScript) {
			// Points from the actor to this object and is used as the look direction while walking
			// or running.
			Vector3 SelfTarget = transform.position - TargetActor.transform.position;
			
			if(!string.IsNullOrEmpty(ActionAnimation.PreIdleAnimation))
				TargetActor.GetComponent<Animation>()[ActionAnimation.PreIdleAnimation].layer = 1;
			
			if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation))
				if(!ActionAnimation.LoopActionAnimation)
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].layer = 3;
				else
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].layer = 2;
			
			if(!string.IsNullOrEmpty(ActionAnimation.WalkAnimation))
				TargetActor.GetComponent<Animation>()[ActionAnimation.WalkAnimation].layer = 2;
				
			if(!string.IsNullOrEmpty(ActionAnimation.RunAnimation))
				TargetActor.GetComponent<Animation>()[ActionAnimation.RunAnimation].layer = 2;
						
			if(!string.IsNullOrEmpty(ActionAnimation.PostIdleAnimation))
				TargetActor.GetComponent<Animation>()[ActionAnimation.PostIdleAnimation].layer = 2;
			
			if(MoveToPosition.Walk) {
                // For ItsPritetix actors with no walk clip name, this falls back once per DoAction
                // to Walk_Aim or Walk_Relax on the "AnimationData" object, chosen by
                // PritetixRelax.
                if(ActionAnimation.ItsPritetix)                
                    if(!string.IsNullOrEmpty(ActionAnimation.WalkAnimation)) {
				        TargetActor.GetComponent<Animation>()[ActionAnimation.WalkAnimation].wrapMode = WrapMode.Loop;
                        TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.WalkAnimation);
                    } else if(ExecuteAnimation) {
                        if(!ActionAnimation.PritetixRelax)
                            ((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).Walk_Aim();
                        else
                            ((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).Walk_Relax();
                        ExecuteAnimation = false;
                    }
			
				// This runs for every actor, so a named walk clip is crossfaded here even after
				// the ItsPritetix branch above.
				if(!string.IsNullOrEmpty(ActionAnimation.WalkAnimation)) {
					TargetActor.GetComponent<Animation>()[ActionAnimation.WalkAnimation].wrapMode = WrapMode.Loop;
					TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.WalkAnimation);
				}
                
                // Each frame covers 5 times deltaTime of the remaining turn, about 8% at 60 fps.
                // The other mode instead blends toward this object's own rotation at
                // SpeedRotationLookTransform.
                if(!ActionAnimation.LookUsingSeqTransform)	TargetActor.transform.rotation = Quaternion.Slerp(TargetActor.transform.rotation,Quaternion.LookRotation(SelfTarget), Time.deltaTime * 5);
                else TargetActor.transform.rotation = Quaternion.Lerp(TargetActor.transform.rotation, transform.rotation, Time.deltaTime * ActionAnimation.SpeedRotationLookTransform);
                
				// MoveTowards never overshoots, so the actor lands exactly on this position, which
				// the check below relies on. For example, a WalkSpeed of 2 at deltaTime 0.02 moves
				// it 0.04 units per frame.
				TargetActor.transform.position = Vector3.MoveTowards (TargetActor.transform.position, transform.position, Time.deltaTime * ActionAnimation.WalkSpeed );
			} else if(MoveToPosition.Run) {
                if(ActionAnimation.ItsPritetix)
                    if(!string.IsNullOrEmpty(ActionAnimation.RunAnimation)) {
				        TargetActor.GetComponent<Animation>()[ActionAnimation.RunAnimation].wrapMode = WrapMode.Loop;
				        TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.RunAnimation);
                    } else if(ExecuteAnimation) {
                        ((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).Run();
                        ExecuteAnimation = false;
                    }
			    
			    if(!string.IsNullOrEmpty(ActionAnimation.RunAnimation)) {
				    TargetActor.GetComponent<Animation>()[ActionAnimation.RunAnimation].wrapMode = WrapMode.Loop;
				    TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.RunAnimation);
			    }
                
                if(!ActionAnimation.LookUsingSeqTransform)	TargetActor.transform.rotation = Quaternion.Slerp(TargetActor.transform.rotation,Quaternion.LookRotation(SelfTarget), Time.deltaTime * 5);
                else TargetActor.transform.rotation = Quaternion.Lerp(TargetActor.transform.rotation, transform.rotation, Time.deltaTime * ActionAnimation.SpeedRotationLookTransform);
                
				TargetActor.transform.position = Vector3.MoveTowards (TargetActor.transform.position, transform.position, Time.deltaTime * ActionAnimation.RunSpeed );
			} else if(MoveToPosition.Instant) {
				TargetActor.transform.position = transform.position;
				TargetActor.transform.rotation = transform.rotation;
				MoveToPosition.Instant = false;
			} else if(MoveToPosition.FaceToTargetOnly && !Reached) {
				TargetActor.transform.LookAt(transform.position);
				ReachedDestination();
				Reached = true;
			}
			
			// Unity compares Vector3 values within a small tolerance. Reached keeps this from
			// re-firing while the actor stands here.
			if(TargetActor.transform.position == transform.position  && !Reached) {
				ReachedDestination();
				Reached = true;
			}
		}
	}
	
	/// <summary>
	/// Clears the movement flags so Update stops moving the actor, then starts the action clip. It
	/// must run before PostAction and Triggerme, which it starts side by side.
	/// </summary>
	void ReachedDestination() {
        if(ActionAnimation.ItsPritetix) {
            if(MoveToPosition.Walk && TargetActor != null) {
                if(!ActionAnimation.PritetixRelax)
			        TargetActor.GetComponent<Animation>()[((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).AimingAnimation].RemoveMixingTransform(((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).UpperBone);
			    else
			        TargetActor.GetComponent<Animation>()[((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).IdleAnimation[((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).UseWhichWeapon]].RemoveMixingTransform(((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).UpperBone);
                // ItsPritetix actors have Walk cleared only inside this branch.
                MoveToPosition.Walk = false;
            }   
        } else            
		    MoveToPosition.Walk = false;
		MoveToPosition.Run = false;
		MoveToPosition.Instant = false;
		MoveToPosition.FaceToTargetOnly = false;
		
		if(ActionAnimation.DoAction) {
			if(ActionAnimation.LoopActionAnimation) {
				if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null)
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].wrapMode = WrapMode.Loop;
			} else
				if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null)
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].wrapMode = WrapMode.Once;
			
			if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null) {
                // Without smooth transition, every clip is stopped, so the action starts from
                // nothing instead of blending out of the walk or run.
                if(!ActionAnimation.SmoothTransitionAction) TargetActor.GetComponent<Animation>().Stop();
				TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.ActionAnimation);
			}
		}
		StartCoroutine(PostAction());
		StartCoroutine(Triggerme());
	}
	
	/// <summary>
	/// This depends on Start having filled the saved flags first. It can be called again to replay
	/// the whole sequence.
	/// </summary>
	public void DoAction() {
		MoveToPosition.Run = RunTemp;
		MoveToPosition.Walk = WalkTemp;
		MoveToPosition.Instant = InstantTemp;
		MoveToPosition.FaceToTargetOnly = FaceToTargetOnlyTemp;
		Reached = false;
		ExecuteScript = true;
        ExecuteAnimation = true;
	}
	
	/// <summary>
	/// The wait is one pass of the action clip at normal speed, even for a looping clip. With no
	/// action, post-idle starts at once.
	/// </summary>
	IEnumerator PostAction() {
		if(ActionAnimation.DoAction && !string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null)
			yield return new WaitForSeconds(TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].length);
		if(!string.IsNullOrEmpty(ActionAnimation.PostIdleAnimation) && TargetActor != null)
			TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.PostIdleAnimation);
        // For ItsPritetix actors with no post-idle clip, this hands off to the weapon's aiming or
        // to PlayerAnimationData.Idle, chosen by PritetixRelax.
        if(ActionAnimation.ItsPritetix)
            if(!string.IsNullOrEmpty(ActionAnimation.PostIdleAnimation) && TargetActor != null)
                TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.PostIdleAnimation);
            else
                if(!ActionAnimation.PritetixRelax) {
                ((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).ActorAimingAnimationLayer();
                ((F2000Weapon)GameObject.FindGameObjectWithTag("WeaponData").GetComponent(typeof(F2000Weapon))).ActorAimingAnimation();
            } else
                ((PlayerAnimationData)GameObject.FindGameObjectWithTag("AnimationData").GetComponent(typeof(PlayerAnimationData))).Idle();
	}
	
	/// <summary>
	/// Setting Reached stops ReachedDestination from firing, so neither PostAction nor the next
	/// message runs. The clips are stopped by name.
	/// </summary>
	public void CancelAction() {
		Reached = true;
		ExecuteScript = false;
        ExecuteAnimation = false;
		if(TargetActor != null) {
			TargetActor.GetComponent<Animation>().Stop(ActionAnimation.RunAnimation);
			TargetActor.GetComponent<Animation>().Stop(ActionAnimation.WalkAnimation);
			TargetActor.GetComponent<Animation>().Stop(ActionAnimation.ActionAnimation);
		}
	}
	
	/// <summary>
	/// Waits as PostAction does, then sends FunctionToCall to AffectedGameObject.
	/// DontRequireReceiver means a target that lacks the method raises no error.
	/// </summary>
	IEnumerator Triggerme() {
		if(ActionAnimation.DoAction && !string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null)
			yield return new WaitForSeconds(TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].length);
		if (NextScript.Trigger) {
			NextScript.AffectedGameObject.SendMessage(NextScript.FunctionToCall, SendMessageOptions.DontRequireReceiver);
			if (NextScript.DisableUponTrigger)
				gameObject.SetActive(false);
			if (NextScript.DestroyUponTrigger)
				Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Plays the action clip in place without any movement, and always stops every other clip
	/// first. It then triggers the next script the same way Triggerme does.
	/// </summary>
	IEnumerator ManualAnimation() {
		if(ActionAnimation.DoAction && TargetActor != null) {
			if(ActionAnimation.LoopActionAnimation) {
				if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation))
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].wrapMode = WrapMode.Loop;
			} else
				if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation))
					TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].wrapMode = WrapMode.Once;
			
			if(!string.IsNullOrEmpty(ActionAnimation.ActionAnimation)) {
				TargetActor.GetComponent<Animation>().Stop();
				TargetActor.GetComponent<Animation>().CrossFade(ActionAnimation.ActionAnimation);
			}
		}
		
		if(ActionAnimation.DoAction && !string.IsNullOrEmpty(ActionAnimation.ActionAnimation) && TargetActor != null)
			yield return new WaitForSeconds(TargetActor.GetComponent<Animation>()[ActionAnimation.ActionAnimation].length);
		if (NextScript.Trigger) {
			NextScript.AffectedGameObject.SendMessage(NextScript.FunctionToCall, SendMessageOptions.DontRequireReceiver);
			if (NextScript.DisableUponTrigger)
				gameObject.SetActive(false);
			if (NextScript.DestroyUponTrigger)
				Destroy(gameObject);
		}
	}
	
	void OnDrawGizmosSelected () {
		if (ShowEditorGizmos == true )
		{
			Gizmos.color = new Color(1, 0, 0, 0.5F);
			// The 1.7-high box is centred 0.85 up, so its base sits on this object's position.
			Gizmos.DrawCube (transform.position + new Vector3(0, 0.85f, 0), new Vector3(0.6f, 1.7f, 0.6f));
		}
	}
	
	/// <summary>
	/// Because it is private, it can only be reached by message, such as SendMessage.
	/// </summary>
	void KILL() {
		Destroy(gameObject);
	}
}
