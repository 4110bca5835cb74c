/*
 * Loads the player's sprite sets for one colour and steps a SpriteRenderer through them on a
 * timer. PlayerManager and PlayerInput pick the active set by calling UpdateState and JumpHandler,
 * which hand three parallel arrays to UpdateFrame. UpdateFrame draws the plain, gun or lit variant
 * depending on WeaponOut and Fire. Update advances the timers, lets the weapon flag expire and
 * applies any colour change queued by UpdateColourState. While the intro plays,
 * PlayerInput.IsControlled is held false and is set back to true when the intro's last frame is
 * reached.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
	
	public enum State {Intro, Idle, Run, Jump}
	private SpriteRenderer SRender;
	private PlayerInput Input;

	/// <summary>
	/// Colour queued by UpdateColourState; it is only loaded on the next Update, through upgrade.
	/// </summary>
	private string UpColour;
	public State MoveState;
	/// <summary>
	/// Set by GunLight; while the weapon is out it selects the lit variant instead of the plain gun
	/// variant.
	/// </summary>
	public bool Fire;
	public bool WeaponOut;
	/// <summary>
	/// Seconds WeaponOut stays true after the last shot; GunState compares GunOutFor against it.
	/// </summary>
	public float GunTime;
	/// <summary>
	/// Raised by PlayerInput when jump is pressed, and cleared by JumpHandler on the landing frame.
	/// </summary>
	public bool Jump = false;

	/// <summary>
	/// One index shared by all three variants, so it is reset to 0 whenever the set changes, since
	/// the sets can differ in length.
	/// </summary>
	public int CurFrame = 0;

	//Full sets
	private Sprite[] Idle;
	private Sprite[] Run;
	private Sprite[] Intro;
	private Sprite[] JumpStart;
	private Sprite[] JumpMid;
	private Sprite[] JumpEnd;

	/// <summary>
	/// True while the take-off frames play; JumpHandler clears it for the airborne frames and sets
	/// it again on landing.
	/// </summary>
	public bool StartingJump = true;

	//Weapon Sets.
	private Sprite[] WeaponIdle;
	private Sprite[] WeaponIdleLit;
	private Sprite[] WeaponRun;
	private Sprite[] WeaponRunLit;
	private Sprite[] WeaponJumpStart;
	private Sprite[] WeaponJumpMid;
	private Sprite[] WeaponJumpEnd;
	private Sprite[] WeaponJumpStartLit;
	private Sprite[] WeaponJumpMidLit;
	private Sprite[] WeaponJumpEndLit;

	public float FrameInterval;
	/// <summary>
	/// Seconds since the last frame advance; it is zeroed rather than reduced, so any leftover time
	/// is dropped.
	/// </summary>
	private float DTime;
	public float UpgradeTime;
	public bool UpgradeMe = false;

	private float GunOutFor;

	void Awake(){
		SRender = GetComponent<SpriteRenderer>();
		Input = GetComponent<PlayerInput>();
	}

	void Start(){
	}

	void Update(){
		DTime += Time.deltaTime;
		UpgradeTime += Time.deltaTime;
		// Expires the weapon before any queued colour reload is applied in the same frame.
		GunState();

		upgrade();
	}

	/// <summary>
	/// Builds Resources paths from the colour, e.g. "B" gives "Player/P_Idle_B", and lit sets
	/// append "_L". UpdateFrame and PlayIntro index these arrays, so each set needs at least one
	/// sprite.
	/// </summary>
	public void UpdateAnimationSets(string Colour){
		Idle = Resources.LoadAll<Sprite>("Player/P_Idle_" + Colour);
		Run = Resources.LoadAll<Sprite>("Player/P_Run_" + Colour);
		Intro = Resources.LoadAll<Sprite>("Player/P_Intro_" + Colour);
        JumpStart = Resources.LoadAll<Sprite>("Player/P_JumpStart_" + Colour);
        JumpMid = Resources.LoadAll<Sprite>("Player/P_JumpMid_" + Colour);
        JumpEnd = Resources.LoadAll<Sprite>("Player/P_JumpEnd_" + Colour);


		WeaponIdle = Resources.LoadAll<Sprite>("Player/P_GunIdle_" + Colour);
		WeaponIdleLit = Resources.LoadAll<Sprite>("Player/P_GunIdle_" + Colour + "_L");
		WeaponRun = Resources.LoadAll<Sprite>("Player/P_RunGun_" + Colour);
		WeaponRunLit = Resources.LoadAll<Sprite>("Player/P_RunGun_" + Colour + "_L");
		WeaponJumpStart = Resources.LoadAll<Sprite>("Player/P_GunJumpStart_" + Colour);
		WeaponJumpStartLit = Resources.LoadAll<Sprite>("Player/P_GunJumpStart_" + Colour + "_L");
		WeaponJumpMid = Resources.LoadAll<Sprite>("Player/P_GunJumpMid_" + Colour);
		WeaponJumpMidLit = Resources.LoadAll<Sprite>("Player/P_GunJumpMid_" + Colour + "_L");
		WeaponJumpEnd = Resources.LoadAll<Sprite>("Player/P_GunJumpEnd_" + Colour);
		WeaponJumpEndLit = Resources.LoadAll<Sprite>("Player/P_GunJumpEnd_" + Colour + "_L");
	}

	/// <summary>
	/// DTime is zeroed inside the loop, so with a positive FrameInterval it runs at most once per
	/// call. It shows frame CurFrame and then advances it, wrapping after the last index (with 4
	/// frames: 0,1,2,3,0).
	/// </summary>
	private void UpdateFrame(Sprite[] BaseSprite, Sprite[] GunSprite, Sprite[] LitSprite){
		if(MoveState != State.Intro){
			while(DTime >= FrameInterval){
				DTime = 0;
				if(!WeaponOut){
					SRender.sprite = BaseSprite[CurFrame];
					if(CurFrame >= BaseSprite.Length-1){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}else if(!Fire){
					SRender.sprite = GunSprite[CurFrame];
					if(CurFrame >= GunSprite.Length-1){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}else{
					SRender.sprite = LitSprite[CurFrame];
					if(CurFrame >= LitSprite.Length-1){
						CurFrame = 0;
					}else{
						CurFrame++;
					}
				}
			}
		}else{
			// The intro uses a fixed 0.1 s step instead of FrameInterval.
			while(DTime >= 0.1f){
				DTime = 0;
				SRender.sprite = Intro[CurFrame];
				PlayIntro();
			}
		}
	}

	/// <summary>
	/// On a change, the state is stored and CurFrame is reset before drawing. Intro has no case in
	/// the change branch, so entering it draws nothing until the next call with the same state.
	/// Jump has no case in either branch; JumpHandler draws it.
	/// </summary>
	public void UpdateState(State NewState){
		if(NewState != MoveState){
			MoveState = NewState;
			CurFrame = 0;

			switch(MoveState){
			case State.Idle:
				UpdateFrame(Idle, WeaponIdle, WeaponIdleLit);
				break;
			case State.Run:
				UpdateFrame(Run, WeaponRun, WeaponRunLit);
				break;
			}
		}else{
			//Send to update this one.
			switch(MoveState){
			case State.Idle:
				UpdateFrame(Idle, WeaponIdle, WeaponIdleLit);
				break;
			case State.Run:
				UpdateFrame(Run, WeaponRun, WeaponRunLit);
				break;
			case State.Intro:
				// Intro has no weapon variants; the intro branch of UpdateFrame reads the Intro
				// field directly.
				UpdateFrame(Intro, Intro, Intro);
				break;
			}
		}
	}

	public void UpdateColourState(string NewColour){
		UpColour = NewColour;
		UpgradeMe = true;
	}

	/// <summary>
	/// After the reload, control is removed, so PlayerInput.FixedUpdate calls UpdateState(Intro),
	/// which switches MoveState to Intro and replays the intro in the new colour.
	/// </summary>
	public void upgrade(){
		if(UpgradeMe){
			UpgradeMe = false;
			UpdateAnimationSets(UpColour);
			Input.IsControlled = false;
			CurFrame = 0;
		}
	}

	public void PlayIntro(){
		// The last frame is already on screen from UpdateFrame. With 5 intro frames, control
		// returns once frame 4 has been drawn.
		if(CurFrame == Intro.Length-1){
			Input.IsControlled = true;
			MoveState = State.Idle;
			CurFrame = 0;
		}else{
			Input.IsControlled = false;
			CurFrame++;
		}
	}

	/// <summary>
	/// A false value only clears Fire. The weapon stays out until GunState times it out.
	/// </summary>
	public void GunLight(bool Fired){
		Fire = Fired;
		if(Fire){
			GunOutFor = 0;
			WeaponOut = true;
		}
	}

	public void GunState(){
		if(WeaponOut){
			GunOutFor += Time.deltaTime;
			if(GunOutFor > GunTime){
				WeaponOut = false;
			}
		}
	}

	/// <summary>
	/// Runs on each Movement call. The take-off phase ends when the index reaches JumpStart's last
	/// slot: with 3 frames, that is after frames 0 and 1 are drawn. This check uses JumpStart's
	/// length even when a gun variant is drawn.
	/// </summary>
	public void JumpHandler(bool Floored){
		if(Jump || !Floored){
			if(MoveState != State.Jump){
				MoveState = State.Jump;
				CurFrame = 0;
			}
			if(StartingJump){
				UpdateFrame(JumpStart, WeaponJumpStart, WeaponJumpStartLit);
				if(CurFrame == JumpStart.Length-1){
					StartingJump = false;
					CurFrame = 0;
				}
			}else{
				if(!Floored){
					UpdateFrame(JumpMid, WeaponJumpMid, WeaponJumpMidLit);
				}else{
					// One landing frame is drawn and the flags are reset. The next grounded
					// Movement call then switches to Run or Idle through UpdateState.
					UpdateFrame(JumpEnd, WeaponJumpEnd, WeaponJumpEndLit);
					Jump = false;
					StartingJump = true;
				}
			}
		}
	}
}
