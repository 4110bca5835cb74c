/*
 * Drives the player's sprite animation from movement state pushed in through RecieveStateData and
 * weapon state set through WeaponState and FrameDirection. Update advances the frame timer and
 * times out the drawn weapon; FixedUpdate runs the state machine, which picks Intro, Latch, Run,
 * Idle or Jump, resets CurFrame on each state change and hands the matching sprite sets to
 * UpdateAnim. GetSprites fills every sprite array for one colour suffix and runs in Awake, before
 * the first FixedUpdate reads them.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {
    private SpriteRenderer SR;
    private InputHandler IH;
    private Rigidbody2D Actor;
    //Fire
    public bool WeaponOut = false;
    bool Fire = false;
    /// <summary>
    /// Seconds the weapon has been out; Update stows it once this reaches MaxGunDur, and
    /// PlayerController sets it back to zero on each shot.
    /// </summary>
    public float GunDuration = 0f;
    float MaxGunDur = 2f;

    public enum State { Intro, Idle, Run, Jump, Latch };
    public bool OnGround = false;
    float Velocity = 0f;
    bool Jump;
    bool StartJump = false;
    bool WallLatch;

    //Animation
    public State MoveState;
    /// <summary>
    /// AnimTime accumulates seconds since the last frame change, and FPS is the number of seconds
    /// per frame it is compared against, not a rate.
    /// </summary>
    public float AnimTime;
    public float FPS;
    /// <summary>
    /// Starts true, so the intro plays first and player input stays off until its last frame.
    /// </summary>
    bool DoIntro = true;
    public int CurFrame = 0;
    public int FrameOperation = 1; //[1 = Forward, -1 = Back]

    //State
    Sprite[] Idle;
    Sprite[] Run;
    Sprite[] Intro;
    Sprite[] DeathAnim;
    Sprite[] JumpStart;
    Sprite[] JumpMid;
    Sprite[] JumpEnd;
    Sprite[] LatchLoop;
    Sprite[] LatchJump;
    Sprite[] LatchGunLoop;
    Sprite[] LatchGunJump;

    //Weapon
    Sprite[] WeaponIdle;
    Sprite[] WeaponIdleLit;
    Sprite[] WeaponRun;
    Sprite[] WeaponRunLit;

    Sprite[] WeaponJumpStart;
    Sprite[] WeaponJumpMid;
    Sprite[] WeaponJumpEnd;

    Sprite[] WeaponJumpStartLit;
    Sprite[] WeaponJumpMidLit;
    Sprite[] WeaponJumpEndLit;

    void Awake() {
        // Each GetSprites call replaces every array, so after these three calls the "B" set is the
        // one loaded.
        GetSprites("G");
        GetSprites("R");
        GetSprites("B");

        SR = GetComponent<SpriteRenderer>();
        IH = GetComponent<InputHandler>();
        Actor = GetComponent<Rigidbody2D>();
    }

    void Start() {

    }

    void Update() {
        AnimTime += Time.deltaTime;

        if (WeaponOut) {
            GunDuration += Time.deltaTime;
            // With MaxGunDur at 2, the weapon pose ends two seconds after GunDuration was last
            // reset.
            if (GunDuration >= MaxGunDur) {
                WeaponOut = false;
                GunDuration = 0f;
            }
        }
    }

    void FixedUpdate() {
        StateMachine();
    }

    void StateMachine() {
        // The intro outranks every other state, and latching is only chosen while airborne.
        if (DoIntro) {
            if (MoveState != AnimationController.State.Intro) {
                MoveState = State.Intro;
                CurFrame = 0;
            }
            PlayIntro();
        } else if (!OnGround && WallLatch) {
            if (MoveState != AnimationController.State.Latch) {
                MoveState = State.Latch;
                CurFrame = 0;
            }
            UpdateAnim(LatchLoop, LatchGunLoop, LatchGunLoop);
        } else {
            // Staying on the ground sets StartJump, so the next airborne phase opens with the
            // jump-start frames.
            if (OnGround && !Jump) {
                //(Idle/Run)
                StartJump = true;

                // Velocity holds the horizontal input passed through RecieveStateData; either sign
                // selects Run, because facing is handled by flipping the scale elsewhere.
                if (Velocity > 0f) {
                    if (MoveState != AnimationController.State.Run) {
                        MoveState = State.Run;
                        CurFrame = 0;
                    }
                    UpdateAnim(Run, WeaponRun, WeaponRunLit);
                } else if (Velocity < 0f) {
                    if (MoveState != AnimationController.State.Run) {
                        MoveState = State.Run;
                        CurFrame = 0;
                    }
                    UpdateAnim(Run, WeaponRun, WeaponRunLit);
                } else { //Velocity == 0f
                    if (MoveState != AnimationController.State.Idle) {
                        MoveState = State.Idle;
                        CurFrame = 0;
                    }
                    UpdateAnim(Idle, WeaponIdle, WeaponIdleLit);
                }
            } else if (!OnGround) {
                if (MoveState != AnimationController.State.Jump) {
                    MoveState = State.Jump;
                    CurFrame = 0;
                }
                if (StartJump) { //JumpStart Set
                    UpdateAnim(JumpStart, WeaponJumpStart, WeaponJumpStartLit);
                    // UpdateAnim shows a frame and then advances the index. With four JumpStart
                    // frames, indices 0 to 2 are shown; once CurFrame reaches 3 this check passes
                    // and the mid set starts at 0.
                    if (CurFrame >= JumpStart.Length - 1) { //EndJumpStart
                        StartJump = false;
                        CurFrame = 0;
                    }
                } else { //Middle Jump Set
                    UpdateAnim(JumpMid, WeaponJumpMid, WeaponJumpMidLit);
                }
            }
        }
    }

    /// <summary>
    /// Only stores the values; they take effect at the next StateMachine run.
    /// </summary>
    public void RecieveStateData(bool Ground, float InVelocity, bool InJump, bool Latching) {
        OnGround = Ground;
        Velocity = InVelocity;
        Jump = InJump;
        WallLatch = Latching;
    }

    /// <summary>
    /// Chooses the standard, weapon or firing set from WeaponOut and Fire, shows the frame at
    /// CurFrame and then steps the index. CurFrame is shared across all three sets, so it has to be
    /// a valid index for whichever set is chosen.
    /// </summary>
    public void UpdateAnim(Sprite[] Standard, Sprite[] Weapon, Sprite[] FireSet) {
        if (!WeaponOut) {
            while (AnimTime >= FPS) {
                // Resetting AnimTime to zero means that, with a positive FPS, the loop shows one
                // frame per call.
                AnimTime = 0f;
                SR.sprite = Standard[CurFrame];

                if (CurFrame == (Standard.Length) - 1) {
                    CurFrame = 0;
                } else {
                    CurFrame++;
                }
            }
        } else if (WeaponOut && !Fire) {
            while (AnimTime >= FPS) {
                AnimTime = 0f;
                SR.sprite = Weapon[CurFrame];

                // The weapon sets play in either direction. Example with four frames: going
                // forward, 3 wraps to 0; going backward (FrameOperation -1), frame 0 is shown and
                // the index jumps to 3.
                if (FrameOperation > 0) {
                    if (CurFrame >= (Weapon.Length) - 1) {
                        CurFrame = 0;
                    } else {
                        CurFrame += FrameOperation;
                    }
                } else {
                    if (CurFrame <= 0) {
                        CurFrame = (Weapon.Length) - 1;
                    } else {
                        CurFrame += FrameOperation;
                    }
                }
            }
        } else if (Fire) {
            while (AnimTime > FPS) {
                AnimTime = 0f;
                SR.sprite = FireSet[CurFrame];

                if (FrameOperation > 0) {
                    if (CurFrame >= (FireSet.Length) - 1) {
                        CurFrame = 0;
                    } else {
                        CurFrame += FrameOperation;
                    }
                } else {
                    if (CurFrame <= 0) {
                        CurFrame = (FireSet.Length) - 1;
                    } else {
                        CurFrame += FrameOperation;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds the body still horizontally, blocks input and shows one intro frame each time AnimTime
    /// reaches FPS. After the last frame it clears DoIntro and returns control. Calling it from
    /// outside sets DoIntro, so StateMachine restarts the intro from frame 0 on its next run.
    /// </summary>
    public void PlayIntro() {
        Actor.velocity = new Vector2(0, Actor.velocity.y);
        IH.IsControlled = false;
        DoIntro = true;

        // An if rather than a loop advances at most one intro frame per call.
        if (AnimTime >= FPS) {
            AnimTime = 0;
            SR.sprite = Intro[CurFrame];

            if (CurFrame >= (Intro.Length - 1)) {
                CurFrame = 0;
                DoIntro = false;
                IH.IsControlled = true;
            } else {
                CurFrame++;
            }
        }
    }

    /// <summary>
    /// Builds each path as "Stream/Stream_&lt;set&gt;_&lt;Colour&gt;" and loads every sprite found
    /// at it, replacing the previous array.
    /// </summary>
    public void GetSprites(string Colour) {
        Idle = Resources.LoadAll<Sprite>("Stream/" + "Stream_Idle_" + Colour);
        Run = Resources.LoadAll<Sprite>("Stream/" + "Stream_Run_" + Colour);
        Intro = Resources.LoadAll<Sprite>("Stream/" + "Stream_Intro_" + Colour);
        DeathAnim = Resources.LoadAll<Sprite>("Stream/" + "Stream_DeathAnim_" + Colour);

        JumpStart = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpStart_" + Colour);
        JumpMid = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpMid_" + Colour);

        LatchLoop = Resources.LoadAll<Sprite>("Stream/" + "Stream_WallGrab_" + Colour);
        LatchJump = Resources.LoadAll<Sprite>("Stream/" + "Stream_WallJump_" + Colour);
        LatchGunLoop = Resources.LoadAll<Sprite>("Stream/" + "Stream_WallGrabGun_" + Colour);


        WeaponIdle = Resources.LoadAll<Sprite>("Stream/" + "Stream_IdleGun_" + Colour);
        WeaponIdleLit = Resources.LoadAll<Sprite>("Stream/" + "Stream_IdleGunFire_" + Colour);
        WeaponRun = Resources.LoadAll<Sprite>("Stream/" + "Stream_RunGun_" + Colour);
        WeaponRunLit = Resources.LoadAll<Sprite>("Stream/" + "Stream_RunGunFire_" + Colour);

        WeaponJumpStart = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpGunStart_" + Colour);
        WeaponJumpStartLit = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpGunFireStart_" + Colour);

        WeaponJumpMid = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpGunMid_" + Colour);
        WeaponJumpMidLit = Resources.LoadAll<Sprite>("Stream/" + "Stream_JumpGunFireMid_" + Colour);
    }

    /// <summary>
    /// +1 plays the weapon and firing sets forward and -1 plays them backward; the standard sets
    /// always play forward.
    /// </summary>
    public void FrameDirection(int Value) {
        if (FrameOperation != Value) {
            FrameOperation = Value;
        }
    }

    /// <summary>
    /// A shot draws the weapon and marks it firing. Clearing only drops Fire, so the weapon pose
    /// stays until GunDuration times it out.
    /// </summary>
    public void WeaponState(bool Shoot) {
        if (Shoot) {
            WeaponOut = true;
            Fire = true;
        } else {
            Fire = false;
        }
    }

}
