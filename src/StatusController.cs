/*
 * Holds the player's colour mode and stats, and manages the two resources that power the "R" and
 * "G" modes. Awake passes itself to PlayerStatusOBJ.Stats, then fills both resources and sets up
 * energy and health on sibling components. Update drains the active mode's resource and falls back
 * to "B" once it runs out. ChangeState switches colour by reloading sprites, replaying the intro,
 * swapping the bullet through SendMessage and setting the fire delay. Bars on the MainBar object
 * are updated through SendMessage.
 */
using UnityEngine;

public class StatusController : MonoBehaviour {
    AnimationController Anim;
    PlayerController PC;
    PlayerHealth PH;
    InputHandler IH;
    GameObject HB;

    public string ColourMode;

    [SerializeField] float MaximumHealth;
    [SerializeField] float Speed;
    [SerializeField] float EnergyCapacity;
    [SerializeField] float EnergyEfficiency;
    [SerializeField] float ERecRate;
    [SerializeField] float Damage;
    [SerializeField] float MFireRate;

    //Virus Capacity
    [SerializeField] float VirusCapacity;
    [SerializeField] float CurV;
    [SerializeField] float VirusConsumption;

    //Vacine Capacity
    [SerializeField] float VacineCapacity;
    [SerializeField] float CurG;
    [SerializeField] float VacineConsumption;

    float StateDT;

    void Awake() {
        Anim = GetComponent<AnimationController>();
        PC = GetComponent<PlayerController>();
        PH = GetComponent<PlayerHealth>();
        IH = GetComponent<InputHandler>();
        HB = GameObject.Find("MainBar");

        // This runs first, so the capacities and energy values read on the next lines are those
        // present after this call.
        PlayerStatusOBJ.Stats.PassDataToPlayer(this);
        CurG = VacineCapacity;
        CurV = VirusCapacity;
        PC.SetupEnergy(EnergyCapacity, EnergyEfficiency);
        PH.SetupHealth(MaximumHealth);
    }

    void Start() {
        HB.SendMessage("UpdateVirus", CurV);
        HB.SendMessage("UpdateVacine", CurG);
    }

    void Update() {
        if (ColourMode != "B") {
            // The drain is linear: with VirusConsumption 10 and a 0.02 s frame, CurV drops by 0.2,
            // and the bar gets CurV divided by VirusCapacity.
            if (ColourMode == "R" && CurV > 0f) {
                CurV = ConsumeStateResource(VirusConsumption, CurV);
                HB.SendMessage("UpdateVirus", CurV / VirusCapacity);
            } else if (ColourMode == "G" && CurG > 0f) {
                Debug.Log("CalledState");
                CurG = ConsumeStateResource(VacineConsumption, CurG);
                HB.SendMessage("UpdateVacine", CurG / VacineCapacity);

            } else {
                // Reached when the active resource is at or below zero, and for any mode string
                // other than "R" or "G".
                ChangeState("B");
            }
        }
    }

    public void SetupStatus(string Colour, float MaxHealth, float MaxEnergy, float EnergyCon, float ERec, float Dam, float FRate, float VirusCo, float VirusCa, float VacineCo, float VacineCa) {
        ColourMode = Colour;
        MaximumHealth = MaxHealth;
        EnergyCapacity = MaxEnergy;
        EnergyEfficiency = EnergyCon;
        ERecRate = ERec;
        Damage = Dam;
        MFireRate = FRate;
        VirusConsumption = VirusCo;
        VirusCapacity = VirusCa;
        VacineCapacity = VacineCa;
        VacineConsumption = VacineCo;
    }

    //Colour Changes
    public void ChangeState(string C) {
        // Picking the active colour again toggles it off to "B".
        if (C == ColourMode && C != "B") {
            ChangeState("B");
        } else {
            switch (C) {
                case "B":
                    IH.IsControlled = false;
                    Anim.GetSprites("B");
                    Anim.PlayIntro();
                    ColourMode = "B";
                    gameObject.SendMessage("GetBullet", "B");
                    PC.FireDT = MFireRate;
                    break;
                case "G":
                    // A mode can only be entered with at least 30% of its resource: 25 of 100
                    // gives 0.25, so nothing changes. The fire delay scales with colour: "B" waits
                    // MFireRate, "G" half of it and "R" one and a half times it.
                    if ((CurG / VacineCapacity) >= 0.3) {
                        IH.IsControlled = false;
                        Anim.GetSprites("G");
                        Anim.PlayIntro();
                        ColourMode = "G";
                        gameObject.SendMessage("GetBullet", "G");
                        PC.FireDT = MFireRate * 0.5f;
                    }
                    break;
                case "R":
                    if ((CurV / VirusCapacity) >= 0.3) {
                        IH.IsControlled = false;
                        Anim.GetSprites("R");
                        Anim.PlayIntro();
                        ColourMode = "R";
                        gameObject.SendMessage("GetBullet", "R");
                        PC.FireDT = MFireRate * 1.5f;
                    }
                    break;
                default:
                    break;
            }
            // Control comes back right away, but the intro restarted by PlayIntro takes it away
            // again on the next FixedUpdate until the intro's last frame.
            IH.IsControlled = true;
        }
    }
    /// <summary>
    /// The result can fall below zero, for example 0.1 - 0.02 × 10 = -0.1; Update then sees a
    /// resource that is not above zero and switches to "B".
    /// </summary>
    private float ConsumeStateResource(float ConsumptionRate, float Current) {
        return Current - (Time.deltaTime * ConsumptionRate);
    }

    public void IncreaseStateResource(float Increase, bool Virus) {
        float Cap, Cur;
        if (Virus) {
            Cap = VirusCapacity;
            Cur = CurV;
        } else {
            Cap = VacineCapacity;
            Cur = CurG;
        }

        // Clamps at capacity: with capacity 100, current 90 and an increase of 20, the result is
        // 100.
        if ((Cur + Increase) >= Cap) {
            Cur = Cap;
        } else {
            Cur += Increase;
        }

        if (Virus) {
            CurV = Cur;
        } else {
            CurG = Cur;
        }

        // Sends the bar a fraction of capacity, the form that HealthBar_Manager uses directly as
        // the fill amount.
        HB.SendMessage(Virus ? "UpdateVirus" : "UpdateVacine", Cur / Cap);
    }
}
