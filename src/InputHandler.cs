/*
 * Reads player input and forwards it to the player's other components. Update samples the move and
 * aim axes, buffers a jump press and toggles pause on Escape. FixedUpdate hands the buffered
 * values to PlayerController and turns Q and E releases into colour changes on StatusController.
 * IsControlled gates both forwarding steps and is switched by pause, the intro animation and
 * colour changes.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class InputHandler : MonoBehaviour {
    AnimationController Anim;
    PlayerController Con;
    StatusController Stat;
    public PauseScript PausedMenu;

    float Move;
    public float Aim;
    bool Jump;
    bool Fire;
    bool Paused;

    public bool IsControlled = true;

    void Awake() {
        Anim = GetComponent<AnimationController>();
        Con = GetComponent<PlayerController>();
        Stat = GetComponent<StatusController>();
    }

    void Start() {

    }

    void Update() {
        HandleMovement();
        HandleJump();

        if (Input.GetKeyUp("escape")) {
            Pause();
        }
    }

    void FixedUpdate() {
        PassInputs();
        StateChange();
    }

    void HandleMovement() {
        Move = CrossPlatformInputManager.GetAxis("MoveAxis");
        Aim = CrossPlatformInputManager.GetAxis("Aim");

        HandleAimDirection();
    }

    /// <summary>
    /// A press stays latched until PassInputs consumes it, so a press that falls between physics
    /// steps still counts.
    /// </summary>
    void HandleJump() {
        if (!Jump) {
            Jump = Input.GetKey("up");
        }
    }

    /// <summary>
    /// The frame direction is reversed only when moving and aiming point opposite ways (Move &gt; 0
    /// with Aim &lt; 0, or Move &lt; 0 with Aim &gt; 0); every other combination plays forward.
    /// </summary>
    void HandleAimDirection() {
        if (Move > 0f) {
            if (Aim > 0f) {
                Anim.FrameDirection(1);
            } else if (Aim < 0f) {
                Anim.FrameDirection(-1);
            } else {
                Anim.FrameDirection(1);
            }
        } else if (Move < 0f) {
            if (Aim > 0f) {
                Anim.FrameDirection(-1);
            } else if (Aim < 0f) {
                Anim.FrameDirection(1);
            } else {
                Anim.FrameDirection(1);
            }
        } else {
            if (Aim > 0f) {
                Anim.FrameDirection(1);
            } else if (Aim < 0f) {
                Anim.FrameDirection(1);
            } else {
                Anim.FrameDirection(1);
            }
        }
    }

    void PassInputs() {
        if (IsControlled) {
            Con.PlayerMovement(Move, Aim, Jump, Fire);
            // Clearing after the hand-off passes each press once. While IsControlled is false, the
            // press stays buffered.
            Jump = false;
        }
    }

    void StateChange() {
        // A key counts once, when it is let go; ChangeState toggles back to "B" when the mode is
        // already active.
        if (Input.GetKeyUp("q") && IsControlled) {
            Stat.ChangeState("G");
        } else if (Input.GetKeyUp("e") && IsControlled) {
            Stat.ChangeState("R");
        }
    }

    /// <summary>
    /// Pausing stops time; unpausing restores the time scale to 1.
    /// </summary>
    void Pause()
    {
        // Pausing also sets IsControlled to false, which stops movement and the Q and E keys until
        // unpause.
        if(Paused)
        {
            Paused = false;
            Time.timeScale = 1;
            IsControlled = true;
            PausedMenu.Paused(false);
        }
        else
        {
            Paused = true;
            Time.timeScale = 0;
            IsControlled = false;
            PausedMenu.Paused(true);
        }
    }
}
