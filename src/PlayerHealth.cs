/*
 * Tracks the player's health and applies damage scaled by DamageMod. Each hit tints the sprite red
 * for a quarter second and sends the new value to the health bar object. At zero or below, physics
 * and input are switched off and the game-over setup is called. DealFluidDamage picks the damage
 * amount from the fluid type and the current colour mode.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	private float CurHealth = 100.0f;
	private float TotalHealth = 100.0f;
	public GameObject HealthBar;
	private SpriteRenderer SR;
	private StatusController StatCon;
	private Rigidbody2D Actor;
	public GameOver GM;
	private InputHandler IH;
	/// <summary>
	/// Multiplies every hit: 20 incoming with a modifier of 1.5 removes 30.
	/// </summary>
	public float DamageMod;

	private Color Visual;
	private bool Damaged = false;
	private float DT = 0;

	void Awake(){
		SR = GetComponent<SpriteRenderer>();
		StatCon = GetComponent<StatusController>();
		Actor = GetComponent<Rigidbody2D>();
		IH = GetComponent<InputHandler>();
	}

	void Start(){

	}

	void Update(){
		if(Damaged){
			DT += Time.deltaTime;
			if(DT > 0.25){
				Damaged = false;
				SR.color = new Color(1,1,1,1);	
				DT = 0;
			}
		}
	}

	//Applies damage to the player!
	public void ApplyDamage(float IncomingDamage){
		float Damage = IncomingDamage * DamageMod;
		CurHealth -= Damage;
		Damaged = true;
		SR.color = new Color(1,0,0,1);
		// Calls UpdateHealth on the components of the HealthBar object, with the unclamped value.
		HealthBar.SendMessage("UpdateHealth", CurHealth);
		// Health is not clamped, so each further hit at or below zero repeats this shutdown.
		if(CurHealth <= 0){
            //Deactivate the player's character.
            Actor.simulated = false;
            IH.IsControlled = false;
			GM.EndSetup();
        }
	}

	public void SetupHealth(float MaximumHealth){
		TotalHealth = MaximumHealth;
		CurHealth = TotalHealth;
	}

	//Expects the string "B", "R" or "G".
	public void DealFluidDamage(string Type){
		// A fluid matching the R or G mode deals 20 and also adds 20 to the state resource. Any
		// mode other than B or R falls through to the else branch. Unknown types deal no damage.
		switch(Type){
		case "B":
			if(StatCon.ColourMode == "B"){
				ApplyDamage(20);
			}else if(StatCon.ColourMode == "R"){
				ApplyDamage(10);
			}else{
				ApplyDamage(40);
			}
			break;
		case "R":
			if(StatCon.ColourMode == "B"){
				ApplyDamage(50);
			}else if(StatCon.ColourMode == "R"){
				ApplyDamage(20);
				StatCon.IncreaseStateResource(20, true);
			}else{
				ApplyDamage(10);
			}
			break;
		case "G":
			if(StatCon.ColourMode == "B"){
				ApplyDamage(10);
			}else if(StatCon.ColourMode == "R"){
				ApplyDamage(50);
			}else{
				ApplyDamage(20);
				StatCon.IncreaseStateResource(20, false);
			}
			break;
		}
	}
}
