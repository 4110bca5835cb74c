/*
 * Samples the fire key, the jump key and the move axis every frame, then forwards them to
 * PlayerManager in FixedUpdate while IsControlled is true. While it is false, it drives the intro
 * animation instead.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerInput : MonoBehaviour {

	private PlayerManager Manager;
	private PlayerAnimation Anim;
	private GameObject Actor;

	public bool IsControlled = false;

	private bool Jump;
	private bool Fire;
	private float Horizontal;
	private bool Lock;
	private Transform Location;

	void Awake(){
		Manager = GetComponent<PlayerManager>();
		Anim = GetComponent<PlayerAnimation>();
		Actor = gameObject;

	}

	void Start(){

	}

	void Update(){
		FireCheck();
		JumpCheck();
		MoveInput();
	}

	void FixedUpdate(){
		//Can override input by disabling isControlled in script.
		if(IsControlled){
			PassInput();
		}else{
			Anim.UpdateState(PlayerAnimation.State.Intro);
		}
	}
		
	private void FireCheck(){
		Fire = Input.GetKey("space");
	}

	private void MoveInput(){
		Horizontal = CrossPlatformInputManager.GetAxis("MoveAxis");
	}

	private void JumpCheck(){
		// Latches the jump press so that one made between physics steps is not lost; PassInput
		// clears it after forwarding.
		if(!Jump){
			Jump = Input.GetKey("up");
		}
	}

	private void PassInput(){
		Manager.Movement(Horizontal, Jump, Fire);
		if(Jump){
			Anim.Jump = Jump;
		}
		Jump = false;
		// Restarts the idle frame index each step while the weapon is out.
		if(Anim.MoveState == PlayerAnimation.State.Idle && Anim.WeaponOut){
			Anim.CurFrame = 0;
		}
		//If weapon state was out.
	}
}
