/***
 * A specialised script for handling the animation calls and player sprite information.
 */
using UnityEngine;

/// <summary>
/// Unity adds a SpriteData when this component is attached, so Library in Awake is not null.
/// </summary>
[RequireComponent(typeof(SpriteData))]
public class PlayerAnimator : MonoBehaviour {
	public enum State {Horizontal, Jump, Idle, Intro}
	private SpriteRenderer SRender;
	private SpriteData Library;
	private PlayerInput Input;
	public float FrameInterval = 0.25F;
	public State MoveState;
	public bool Fire;
	public bool WeaponOut;

	/// <summary>
	/// The arrays currently in use. UpdateSets repoints them from SpriteData whenever MoveState
	/// changes.
	/// </summary>
	public Sprite[] ActiveSet;
	public Sprite[] ActiveGunSet;
	public Sprite[] ActiveLitSet;
	public int CurFrame;
	/// <summary>
	/// Set only in Start, from the set that is active at that moment.
	/// </summary>
	public int AnimLength;

	public float DTime;
	public Sprite CurrentFrame;

	void Awake(){
		Input = GetComponent<PlayerInput>();

		MoveState = State.Intro;
		SRender = GetComponent<SpriteRenderer>();
		Library = GetComponent<SpriteData>();
	}

	void Start(){
		UpdateSets();
		UpdateAnimLength();
	}

	/// <summary>
	/// The frame chosen on the previous Update is shown first. UpdateFrame then picks the next one,
	/// and ManageFrames wraps the index or ends the intro.
	/// </summary>
	void Update(){
		DTime += Time.deltaTime;
		SRender.sprite = CurrentFrame;
		UpdateFrame();
		ManageFrames();
	}

	public void UpdateSets(){
		GetWeaponSets(MoveState);
		GetStandbySet(MoveState);
	}

	private void GetStandbySet(State PState){
		switch(PState){
		case State.Idle:
			ActiveSet = Library.Idle;
			break;
		case State.Horizontal:
			ActiveSet = Library.Run;
			break;
		case State.Jump:
			ActiveSet = Library.Jump;
			break;
		case State.Intro:
			ActiveSet = Library.Intro;
			break;
		}
	}

	/// <summary>
	/// There is no Intro case, so during the intro the gun sets keep their previous arrays.
	/// </summary>
	private void GetWeaponSets(State PState){
		switch(PState){
		case State.Idle:
			ActiveGunSet = Library.WeaponIdle;
			ActiveLitSet = Library.WeaponIdleLit;
			break;
		case State.Horizontal:
			ActiveGunSet = Library.WeaponRun;
			ActiveLitSet = Library.WeaponRunLit;
			break;
		case State.Jump:
			ActiveGunSet = Library.WeaponJump;
			ActiveLitSet = Library.WeaponJumpLit;
			break;
		}
	}

	public void UpdateFrame()
	{
		//Interate the currentframe 
		if(MoveState != State.Intro){

			if(DTime >= FrameInterval)
			{
				// Subtracting keeps the remainder, but only one frame advances per Update even if
				// several intervals have passed.
				DTime -= FrameInterval;
				if(!WeaponOut){
					CurrentFrame = ActiveSet[CurFrame];
					if(CurFrame >= AnimLength){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}else if(!Fire){
					CurrentFrame = ActiveGunSet[CurFrame];
					if(CurFrame >= ActiveGunSet.Length){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}else{
					CurrentFrame = ActiveLitSet[CurFrame];
					if(CurFrame >= ActiveLitSet.Length){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}
			}
		}else{
			if(DTime >= FrameInterval){
				DTime -= FrameInterval;
				CurrentFrame = ActiveSet[CurFrame];
				CurFrame++;
			}
		}
	}

	private void UpdateAnimLength(){
		if(!WeaponOut){
			AnimLength = ActiveSet.Length;
		}else if(!Fire){
			AnimLength = ActiveGunSet.Length;
		}else{
			AnimLength = ActiveGunSet.Length;
		}
	}

	//Manage movement states etc.
	private void ManageFrames(){
		if(MoveState != State.Intro){
			if(CurFrame >= ActiveSet.Length)
			{
				CurFrame = 0;
			}
		}else{
			// The intro ends once the index passes its last frame. The state then becomes Idle,
			// control is restored and the Idle sets are loaded.
			if(CurFrame >= ActiveSet.Length){
				MoveState = State.Idle;
				Input.IsControlled = true;
				UpdateSets();
				CurFrame = 0;
			}
		}
	}

	/// <summary>
	/// Repeated calls with the same state leave the frame index running.
	/// </summary>
	public void UpdateMoveState(State Update){
		if(Update != MoveState){
			MoveState = Update;
			UpdateSets();
			CurFrame = 0;
		}
	}	
}
