/*
 * Moves the player's Rigidbody2D from the inputs given to PlayerMovement. In FixedUpdate it probes
 * for ground and walls with overlap circles at child transforms, which sets OnGround and the wall
 * latch. PlayerMovement applies latch, jump or walk velocity, turns the player, fires
 * energy-costing bullets and reports the state to AnimationController. Energy regenerates in
 * Update and is sent to the MainBar object each frame. SetupEnergy has to supply capacity and cost
 * before a shot can pass the energy check.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public GameObject MainBar;
    AnimationController Anim;
    public Rigidbody2D Actor;

    Transform GroundCheck;
    Transform WallCheck;
    Transform WallCheck2;
    [SerializeField] LayerMask Ground;
    [SerializeField] LayerMask Wall;
    [SerializeField] float GroundRad = 0.2f;
    float WallRad = 0.2f;
    public bool OnGround = false;

    [SerializeField] float MaxWalkSpeed = 10f;
    [SerializeField] float JumpForce = 400f;
    [SerializeField] bool FacingRight = true;
    /// <summary>
    /// This sign sets the direction of wall jumps and bullets, and Flip keeps it matched to the
    /// facing.
    /// </summary>
    int Positive = 1; //1 = Right ||| -1 = Left

    //Weapons
    [SerializeField] float MaxE; // Tune to Difficulty
    public float CurE; //Curr Energy
    float ECost = 10f;

    public GameObject LoadedBullet;
    Transform BulletLoc;
    BulletScript BulletRef;

    /// <summary>
    /// Time spent on the wall; a wall jump is refused until it reaches LatchDelay.
    /// </summary>
    float LatchDT = 0.0f;
    bool Latch = false;
    float LatchDelay = 0.3f;
    /// <summary>
    /// The last wall latched, which WallLatch skips so the same wall can't be grabbed twice in one
    /// airborne phase. Grounded clears it.
    /// </summary>
    GameObject OldLatch;

    /// <summary>
    /// Counts down; a shot needs it at or below zero. StatusController also sets it on colour
    /// changes to delay the next shot.
    /// </summary>
    public float FireDT = 0.0f;
    float FireRate = 0.5f;
    bool CanShoot = true;
    bool Shooting = false;

    bool Shoot;

    void Awake() {
        Anim = GetComponent<AnimationController>();
        Actor = GetComponent<Rigidbody2D>();

        GroundCheck = transform.Find("GroundCheck");
        WallCheck = transform.Find("WallCheckFront");
        WallCheck2 = transform.Find("WallCheckBack");
        BulletLoc = transform.Find("BulletLoc");
    }

    void Start() {

    }

    void Update() {
        if (Latch) {
            LatchDT += Time.deltaTime;
        }

        EnergyRegen();
    }

    void FixedUpdate() {
        Grounded();
        WallLatch();
    }

    public void PlayerMovement(float Move, float Aim, bool Jump, bool Shoot) {
        // While latched, the body is held still. A jump after the delay kicks it away from the
        // wall: with JumpForce 400 and Positive -1, the velocity becomes (-400, 540).
        if (Latch) {
            Actor.velocity = new Vector2(0f, 0f);
            if (Jump && LatchDT >= LatchDelay) {
                Latch = false;
                LatchDT = 0;
                Actor.velocity = new Vector2(JumpForce * Positive, JumpForce * 1.35f);
            }
        } else if (Jump && OnGround) {
            Actor.velocity = new Vector2(Actor.velocity.x, JumpForce);
        } else {
            Actor.velocity = new Vector2(MaxWalkSpeed * Move, Actor.velocity.y);
        }
        LookDirection(Move, Aim);
        FireBullet(Aim);
        Anim.RecieveStateData(OnGround, Move, Jump, Latch);
    }

    void Grounded() {
        // Reset on every step, then set by any collider on the Ground layer other than the
        // player's own. Landing also ends a latch.
        OnGround = false;
        Collider2D[] Colliders = Physics2D.OverlapCircleAll(GroundCheck.position, GroundRad, Ground);
        for (int i = 0; i < Colliders.Length; i++) {
            if (Colliders[i].gameObject != gameObject) {
                OnGround = true;
                Latch = false;
                OldLatch = null;
                if (Colliders[i].gameObject.tag == "MovingPlatform") {
                    MovingPlatform Plat = Colliders[i].gameObject.GetComponent<MovingPlatform>();
                    // On a moving platform, x becomes the platform's speed times its direction
                    // plus half the current x: speed 3, direction 1 and x 4 give 5.
                    Actor.velocity = new Vector2(Plat.MovementSpeed * Plat.Direction + (Actor.velocity.x / 2f), Actor.velocity.y);
                }
            }
        }
    }

    void WallLatch() {
        // For each wall collider in range, other than the player and OldLatch, while airborne: the
        // player turns, the latch is decided from the Colliders2 entry at the same index, and that
        // wall becomes OldLatch.
        Collider2D[] Colliders = Physics2D.OverlapCircleAll(WallCheck.position, WallRad, Wall);
        Collider2D[] Colliders2 = Physics2D.OverlapCircleAll(WallCheck.position, WallRad, Wall);
        for (int i = 0; i < Colliders.Length; i++) {
            if (Colliders[i].gameObject != gameObject && !OnGround && Colliders[i].gameObject != OldLatch) {
                Flip();
                if (Colliders2[i].gameObject != gameObject) { //Checking Back
                    Latch = true;
                } else {
                    Latch = false;
                }

                OldLatch = Colliders[i].gameObject;
            }
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating the x scale and keeps FacingRight and Positive in step.
    /// </summary>
    void Flip() {
        FacingRight = !FacingRight;

        Vector3 MyScale = transform.localScale;
        MyScale.x *= -1;
        transform.localScale = MyScale;

        Positive *= -1;
    }

    public void ForceJump(float Launch) {
        Actor.velocity = new Vector2(Actor.velocity.x, Launch);
    }

    void DeductWeaponCost() {
        // FireBullet only calls this once CurE covers ECost, so a shot can't take energy below
        // zero.
        if (CurE <= MaxE && CurE >= 0f) {
            CurE -= ECost;
        }
    }

    void EnergyRegen() {
        // Sends the raw energy value; the bar divides it by 100.
        MainBar.SendMessage("UpdateEnergy", CurE);
        if (CurE < MaxE && CurE >= 0f) {
            // Energy regains 5 per second. Once it reaches MaxE or above, it is set to MaxE.
            CurE = ((Time.deltaTime * 5f) + CurE);
        } else if (CurE < 0f) {
            CurE = 0f;
        } else {
            CurE = MaxE;
        }
    }

    /// <summary>
    /// Called from PlayerMovement, so the cooldown only runs while input is being forwarded. Only
    /// exact aim values of 1 or -1 fire. Both shots use Positive as the direction, and
    /// LookDirection has already turned the player to face the aim.
    /// </summary>
    void FireBullet(float Aim) {
        FireDT -= Time.deltaTime;
        if (Aim == 1 && FireDT <= 0 && CurE >= ECost) {
            FireDT = FireRate;
            Shooting = true;

            DeductWeaponCost();
            Anim.WeaponState(Shooting);
            Anim.GunDuration = 0f;
            GameObject Bullet = Instantiate(LoadedBullet, BulletLoc.position, Quaternion.identity);
            BulletRef = Bullet.GetComponent<BulletScript>();
            BulletRef.Setup(Positive);
        } else if (Aim == -1 && FireDT <= 0 && CurE >= ECost) {
            FireDT = FireRate;
            Shooting = true;

            DeductWeaponCost();
            Anim.WeaponState(Shooting);
            Anim.GunDuration = 0f;
            GameObject Bullet = Instantiate(LoadedBullet, BulletLoc.position, Quaternion.identity);
            BulletRef = Bullet.GetComponent<BulletScript>();
            BulletRef.Setup(Positive);
        } else if (FireDT < ((FireRate) / 2f)) {
            Shooting = false;
            Anim.WeaponState(Shooting);
        }
    }

    /// <summary>
    /// Aim takes priority over movement for facing, and facing never changes while latched.
    /// </summary>
    void LookDirection(float Move, float Aim) {
        if (!Latch) {
            if (Aim != 0f) {
                if (Aim > 0f && !FacingRight)//If the Player is facing Left while Aiming with Right stick, Flip
                {
                    Flip();
                } else if (Aim < 0f && FacingRight) { //Inverse
                    Flip();
                }
            } else {
                if (Move > 0f && !FacingRight)
                {
                    Flip();
                } else if (Move < 0f && FacingRight) {
                    Flip();
                }
            }
        }
    }

    /// <summary>
    /// Starts energy full and sets the cost per shot.
    /// </summary>
    public void SetupEnergy(float Capacity, float Consumption) {
        MaxE = Capacity;
        CurE = Capacity;
        ECost = Consumption;
    }
}
