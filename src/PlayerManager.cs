using UnityEngine;

/// <summary>
/// Moves, flips and grounds the player, fires bullets on a cooldown and applies colour power-ups.
/// </summary>
public class PlayerManager : MonoBehaviour {
	//Titles.
	public enum Mode {Blue, Green, Red, Hyper}
	//Other logice that determines status.
	public string Colour;
	private PlayerAnimation Anim;
	private Rigidbody2D Actor;
	private Transform GroundCheck;

	private GameMaster GameMaster;
	//Has the player got the weapon out and is it shooting repeated bullets.
	public bool FireWeapon;
	public bool WeaponOut;
	public bool Shoot;
	public Mode Type;

	//Gun Stuff.
	public GameObject Bullet_B;
	public GameObject Bullet_R;
	public GameObject Bullet_G;
	private GameObject LoadedBullet;
	private Transform BulletLoc;
	private BulletScript BulletRef;

	public bool OnGround = true;
	[SerializeField] private LayerMask Ground;
	[SerializeField] private float GroundRad = 0.2F;
	[SerializeField] private float MaxWalkSpeed = 10.0F;
	[SerializeField] private float JumpForce = 400.0F;
	[SerializeField] private bool FacingRight = true;
	private float FireTime;
	public float FireCD;

	private int Positive = 1;
	
	void Awake ()
	{
		// Blue bullets are loaded until a power-up picks another colour.
		LoadedBullet = Bullet_B;
		GroundCheck = transform.Find("GroundCheck");
		BulletLoc = transform.Find("BulletSpawn");
		Anim = GetComponent<PlayerAnimation>();
		// Colour has to be set in the Inspector, since it names the sprite folders loaded here.
		Anim.UpdateAnimationSets(Colour);
		Actor = GetComponent<Rigidbody2D>();
        this.GameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
	}

	void Start(){

	}

	void Update(){
		FireTime += Time.deltaTime;
	}
		
	void FixedUpdate ()
	{
		Grounded();
	}

	public void Grounded ()
	{
		OnGround = false;
		// Overlaps on the player's own collider are skipped, so only other colliders count as
		// ground.
		Collider2D[] Col = Physics2D.OverlapCircleAll (GroundCheck.position, GroundRad, Ground);
		for (int i = 0; i < Col.Length; i++) {
			if (Col [i].gameObject != gameObject) {
				OnGround = true;
			}
		}
	}

	public void Movement(float Move, bool Jump, bool Fire){
		// Horizontal speed is set directly each step while vertical speed is kept, so gravity and
		// jumps still apply.
		Actor.velocity = new Vector2 (Move * MaxWalkSpeed, Actor.velocity.y);
		CanFire(Fire);
		// Uses OnGround from the last physics check, before this step's jump velocity.
		Anim.JumpHandler(OnGround);
        
		FlipConst(Move);

		if (Jump && OnGround) {
			// JumpForce is used as a velocity, not a force; 400 sets vertical speed to 400 units
			// per second.
			Actor.velocity = new Vector2 (Actor.velocity.x, JumpForce);
		}
		else if (Move > 0 && OnGround) {
			Anim.UpdateState (PlayerAnimation.State.Run);
		} 
		else if (Move < 0 && OnGround){
			Anim.UpdateState (PlayerAnimation.State.Run);
		}else if(OnGround){
			Anim.UpdateState (PlayerAnimation.State.Idle);
		}
	}

	private void AlterState(PowerUpData.Upgrade StatusBuff){
		Debug.Log("Called!");
		switch(StatusBuff){
		case PowerUpData.Upgrade.Blue:
			Colour = "B";
			Type = Mode.Blue;
			// Cooldowns are 0.5 for blue, 0.25 for green and 0.75 for red, in seconds between
			// shots.
			FireCD = 0.5F;
			LoadedBullet = Bullet_B;
			// Sets are loaded here and again by upgrade on the next frame, which also restarts the
			// intro.
			Anim.UpdateAnimationSets(Colour);
			Anim.UpdateColourState(Colour);
			break;
		
		case PowerUpData.Upgrade.Green:
			Colour = "G";
			Type = Mode.Green;
			FireCD = 0.25F;
			LoadedBullet = Bullet_G;
			Anim.UpdateAnimationSets(Colour);
			Anim.UpdateColourState(Colour);
			break;
		case PowerUpData.Upgrade.Health:
            
			break;
		
		case PowerUpData.Upgrade.Red:
			Colour = "R";
			Type = Mode.Red;
			FireCD = 0.75F;
			LoadedBullet = Bullet_R;
			Anim.UpdateAnimationSets(Colour);
			Anim.UpdateColourState(Colour);
			break;
			
		case PowerUpData.Upgrade.HyperShots:
			Type = Mode.Hyper;
			break;
		}
	}

	private void FlipConst(float Move){
		//If the movement is right, than the move value will be positive, may use Mathf.Sign instead.
		//Cant shoot in the air, this is down to movement script for all. This is very unique.
        if (Move > 0 && !FacingRight) {
			//Either running OR gun is out and on the ground.
			if(OnGround){
				//Running.
				Flip();
				// Positive holds the facing sign that CreateBullet passes to each bullet.
				Positive = 1;
				
			} else if (OnGround && !Anim.WeaponOut) {
				//Running as usual.
				Flip();
				Positive = 1;
				
			}else if(!OnGround && !Anim.WeaponOut){
				//Swing right. continue with fire right.
				Flip();
				Positive = 1;
				
			}
			
		}else if(Move < 0 && FacingRight){
			//Either running OR gun is out and on the ground.
			if(OnGround){
				//Running.
				Flip();
				Positive = -1;
				
			}else if(OnGround && !Anim.WeaponOut){
				//Running as usual.
				Flip();
				Positive = -1;
				
			}else if(!OnGround && !Anim.WeaponOut){
				//Swing left. continue with fire left.
				Flip();
				Positive = -1;
				
			}
		}
	}

	private void Flip(){
		FacingRight = !FacingRight;
		Vector3 Scale = transform.localScale;
		// Flipping the scale on x mirrors the sprite and child points such as BulletSpawn.
		Scale.x *= -1;
		transform.localScale = Scale;
	}

	private void CanFire(bool In){
		// A shot needs the cooldown to have passed and fire held; FireTime goes back to zero on
		// each shot.
		if(FireTime > FireCD && In != false){
			//Shower with light!
			Anim.GunLight(true);
			Shoot = true;
			FireTime = 0;
			CreateBullet();
		}else if(FireTime > FireCD/2 && Shoot){
			Anim.GunLight(false);
			Shoot = false;
		}
	}

	private void CreateBullet(){
		//Get a position for the bullet.
		GameObject Inst = Instantiate(LoadedBullet, BulletLoc.position, Quaternion.identity);
		BulletRef = Inst.GetComponent<BulletScript>();
		BulletRef.Setup(Positive);
	}

	public void ForceJump(float Launch){
		// Vertical speed is replaced, not added to, so Launch sets the upward speed whatever the
		// fall speed.
		Actor.velocity = new Vector2(Actor.velocity.x, Launch);
	}
}
