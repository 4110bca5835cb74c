/*
 * Runs the upgrade screen, where stat changes are tried on a working copy before being saved.
 * TemptStat holds the edits and Baseline the stats as last loaded or saved, both separate copies
 * of PlayerStatusOBJ's data. Button clicks call IncreaseData or DecreaseData, which change one
 * stat and move the cost between Bits and UsedBits through string keys. Confirm saves the working
 * copy, Cancel reloads it and Respec refunds every spent bit.
 */
using UnityEngine.UI;
using UnityEngine;

public class StatusScreen : MonoBehaviour
{
    /// <summary>
    /// Working copy that every button edit changes; nothing here reaches PlayerStatusOBJ until
    /// Confirm.
    /// </summary>
    private PlayerStatusOBJ.PlayerStats TemptStat;
    /// <summary>
    /// Snapshot that refund buttons compare against, so a stat can only be moved back to its value
    /// at the last load or save.
    /// </summary>
    private PlayerStatusOBJ.PlayerStats Baseline;
    [SerializeField]
    private StatValueButton[] Buttons;
    private Button Trigg;

  
    void Awake()
    {
        // Needs PlayerStatusOBJ.Stats to exist already; the two separate objects keep edits from
        // reaching the saved stats or the snapshot.
        TemptStat = new PlayerStatusOBJ.PlayerStats();
        Baseline = new PlayerStatusOBJ.PlayerStats();
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(),TemptStat);
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(), Baseline);
    }

    // Start is called before the first frame update
    void Start()
    {
        ButtonState();
    }

    // Update is called once per frame
    void Update()
    {
       Debug.Log( TemptStat.MaxHealth);
    }

    public void Cancel()
    {
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(), TemptStat);
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(), Baseline);
        // Each tagged object gets UpdateValue so its label shows the reloaded values;
        // DontRequireReceiver lets tagged objects without that method pass silently.
        GameObject[] Obj =GameObject.FindGameObjectsWithTag("ButtonValue");
        foreach(GameObject Ob in Obj)
        {
            Ob.SendMessage("UpdateValue", null,SendMessageOptions.DontRequireReceiver);
        }


    }
    public void Confirm()
    {
        PlayerStatusOBJ.Stats.UpdateAllData(TemptStat);
        // UpdateAllData keeps the passed object as its own data, so a fresh object is made here;
        // editing the old one would change the saved stats without a Confirm.
        TemptStat = new PlayerStatusOBJ.PlayerStats();
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(), TemptStat);
        // The snapshot moves to the newly saved values, so refunds are measured from this point.
        DeepCopyData(PlayerStatusOBJ.Stats.SendStatCopy(), Baseline);

    }
    public void ButtonState() //button options 
    {

        // Each button is enabled by one of four rules chosen by its EfficiencyButton and
        // PositiveButton flags: buying buttons need enough Bits, refund buttons need the stat to
        // have moved away from Baseline.
        for (int i = 0; i < Buttons.Length; i++)
        {
            
            Debug.Log("Count: " + i);
            float CurVal;
            float BVal;
            CurVal = GetData(Buttons[i].Button);
            BVal = GetBaseData(Buttons[i].Button);

            Debug.Log("CurVal = "+CurVal +" / BaseVal = "+ BVal);


         
            // Plain upgrade: available while Bits is at least the cost, e.g. 500 Bits against a
            // Cost of 50.
            if (!Buttons[i].EfficiencyButton && Buttons[i].PositiveButton) // +ve no inverse
            {
                if (GetData("Bits") >= Buttons[i].Cost && Buttons[i].PositiveButton)
                {
                    Buttons[i].ButtonState(true);
                }
                else
                {
                    Buttons[i].ButtonState(false);
                }
            }

            else if (!Buttons[i].EfficiencyButton && !Buttons[i].PositiveButton)
            {
                Debug.Log("called");
                // Lowering a normal stat is a refund, offered only once the stat is above the
                // snapshot, e.g. MaxHealth 110 against 100.
                if (CurVal > BVal)

                {
                    Buttons[i].ButtonState(true);
                }
                else
                {
                    Buttons[i].ButtonState(false);
                }

            }
            else if (Buttons[i].EfficiencyButton && !Buttons[i].PositiveButton)
            {
                // For a lower-is-better stat, decreasing is the purchase, so it needs enough Bits.
                if (GetData("Bits") >= Buttons[i].Cost && !Buttons[i].PositiveButton)
                {
                    Buttons[i].ButtonState(true);
                }
                else
                {
                    Buttons[i].ButtonState(false);
                }
            }
            else if(Buttons[i].EfficiencyButton && Buttons[i].PositiveButton)
            {
                // Raising a lower-is-better stat is the refund, offered only while it is below the
                // snapshot, e.g. FireRate 0.4 against 0.5.
                if (CurVal < BVal)

                {
                    Buttons[i].ButtonState(true);
                }
                else
                {
                    Buttons[i].ButtonState(false);
                }
            }
        }
    }
    public void IncreaseData(string DataType, int Cost, float Operation, float Effi)
    {
        
        float CurValue = GetData(DataType);
        int CBits = Mathf.RoundToInt(GetData("Bits"));
        int UBits = Mathf.RoundToInt( GetData("OBits"));
        // Example with Operation 1.1, Cost 50 and Effi 1: MaxHealth 100 becomes 110, Bits 500
        // becomes 450 and UsedBits 0 becomes 50; with Effi -1 the bits move the other way, so
        // raising an efficiency stat refunds.
        CurValue *= Operation;
        CBits -= Mathf.RoundToInt(Cost * Effi);
        UBits += Mathf.RoundToInt(Cost * Effi);
        UpdateData(DataType, CurValue);
        UpdateData("Bits", CBits);
        UpdateData("OBits", UBits);
        if (Trigg != null)
        {
            Trigg.interactable = true;

        }

    }
    public void DecreaseData(string DataType, int Cost, float Operation, float Effi)
    {
        float CurValue = GetData(DataType);
        int CBits = Mathf.RoundToInt(GetData("Bits"));
        int UBits = Mathf.RoundToInt(GetData("OBits"));
        // Dividing undoes IncreaseData's multiplication, and the cost sign is flipped: with Effi 1
        // the Bits come back; with Effi -1, ECost 10 divided by 1.25 gives 8, Bits 500 becomes 450
        // and UsedBits rises by 50.
        CurValue /= Operation;
        CBits -= Mathf.RoundToInt(Cost * (Effi * -1));
        UBits += Mathf.RoundToInt(Cost * (Effi * -1));
        UpdateData(DataType, CurValue);
        UpdateData("Bits", CBits);
        UpdateData("OBits", UBits);
        if (Trigg != null)
        {
            Trigg.interactable = true;

        }
    }

    public void UpdateData(string DataToUpdate, float NewData)
    {
   
        // Integer fields are set from the float, with Bits and Difficulty floored and OBits
        // rounded; unknown keys change nothing.
        switch (DataToUpdate)
        {
                case "Bits":
                TemptStat.Bits = Mathf.FloorToInt(NewData);
                break;
            case "Difficulty":
                TemptStat.Difficulty = Mathf.FloorToInt(NewData);
                break;
            case "MaxHealth":
                TemptStat.MaxHealth = NewData;
                break;
            case "MaxE":
                TemptStat.EnergyCapacity = NewData;
                break;
            case "ECost":
                TemptStat.EnergyEfficiency = NewData;
                break;
            case "ERecRate":
                TemptStat.EnergyRecoveryRate = NewData;
                break;
            case "DLevel":
                TemptStat.DamageLevel = NewData;
                break;
            case "FireRate":
                TemptStat.FireRate = NewData;
                break;
            case "ViCap":
                TemptStat.VirusCapacity = NewData;
                break;
            case "ViCon":
                TemptStat.VirusConsumption = NewData;
                break;
            case "VaCap":
                TemptStat.VacineCapacity = NewData;
                break;
            case "VaCon":
                TemptStat.VacineConsumption = NewData;
                break;
            case "OBits":
                TemptStat.UsedBits = Mathf.RoundToInt(NewData);
                break;


        }
    }

    public float GetData(string DataToUpdate)
    {

        // Keys are the same strings StatValueButton.Button uses; an unknown key reads as 0.
        switch (DataToUpdate)
        {
            case "Bits":
                return TemptStat.Bits;
            case "Difficulty":
                return TemptStat.Difficulty;
            case "MaxHealth":
                return TemptStat.MaxHealth;
            case "MaxE":
                return TemptStat.EnergyCapacity;
            case "ECost":
                return TemptStat.EnergyEfficiency;
            case "ERecRate":
                return TemptStat.EnergyRecoveryRate;
            case "DLevel":
                return TemptStat.DamageLevel;
            case "FireRate":
                return TemptStat.FireRate;
            case "ViCap":
                return TemptStat.VirusCapacity;
            case "ViCon":
                 return TemptStat.VirusConsumption;
            case "VaCap":
                 return TemptStat.VacineCapacity;
            case "VaCon":
                 return TemptStat.VacineConsumption;
            case "OBits":
                return TemptStat.UsedBits;
            default:
                return 0;
        }
       
    }
    public float GetBaseData(string DataToUpdate)
    {

        switch (DataToUpdate)
        {
            case "Bits":
                return Baseline.Bits;
            case "Difficulty":
                return Baseline.Difficulty;
            case "MaxHealth":
                return Baseline.MaxHealth;
            case "MaxE":
                return Baseline.EnergyCapacity;
            case "ECost":
                return Baseline.EnergyEfficiency;
            case "ERecRate":
                return Baseline.EnergyRecoveryRate;
            case "DLevel":
                return Baseline.DamageLevel;
            case "FireRate":
                return Baseline.FireRate;
            case "ViCap":
                return Baseline.VirusCapacity;
            case "ViCon":
                return Baseline.VirusConsumption;
            case "VaCap":
                return Baseline.VacineCapacity;
            case "VaCon":
                return Baseline.VacineConsumption;
            case "OBits":
                return Baseline.UsedBits;
            default:
                return 0;
        }

    }

    public void Respec(Button Trig) //resets the player Stats.
    {
        Trigg = Trig;
        // All spent bits return to the pool, e.g. Bits 300 with UsedBits 200 becomes Bits 500 with
        // UsedBits 0; Difficulty is left as it is.
        int CurBits = TemptStat.Bits;
        TemptStat.Bits = TemptStat.UsedBits + CurBits;
        TemptStat.UsedBits = 0;
        // These starting values match the PlayerStats defaults; only the working copy is reset, so
        // the respec is saved only by Confirm.
        TemptStat.MaxHealth = 100f;
        TemptStat.EnergyCapacity = 100f;
        TemptStat.EnergyEfficiency = 10f; //lower is better
        TemptStat.EnergyRecoveryRate = 1f;
        TemptStat.DamageLevel = 1f;
        TemptStat.FireRate = 0.5f; //lower is better  
        TemptStat.VirusCapacity = 100f;
        TemptStat.VirusConsumption = 10f; //lower is better
        TemptStat.VacineCapacity = 100f;
        TemptStat.VacineConsumption = 20f; //lower is better
        // The respec button stays disabled until an IncreaseData or DecreaseData call enables it
        // again.
        Trigg.interactable = false;

        GameObject[] Obj = GameObject.FindGameObjectsWithTag("ButtonValue");
        foreach (GameObject Ob in Obj)
        {
            Ob.SendMessage("UpdateValue", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void DeepCopyData(PlayerStatusOBJ.PlayerStats Data, PlayerStatusOBJ.PlayerStats Storage)
    {
        // Copies each of the 13 fields one by one; all are value types, so Storage shares nothing
        // with Data afterwards.
        Storage.Bits = Data.Bits;
        Storage.UsedBits = Data.UsedBits;
        Storage.Difficulty = Data.Difficulty;
        Storage.MaxHealth = Data.MaxHealth;
        Storage.EnergyCapacity = Data.EnergyCapacity;
        Storage.EnergyEfficiency = Data.EnergyEfficiency; //lower is better
        Storage.EnergyRecoveryRate = Data.EnergyRecoveryRate;
        Storage.DamageLevel = Data.DamageLevel;
        Storage.FireRate = Data.FireRate; //lower is better  
        Storage.VirusCapacity = Data.VirusCapacity;
        Storage.VirusConsumption = Data.VirusConsumption; //lower is better
        Storage.VacineCapacity = Data.VacineCapacity;
        Storage.VacineConsumption = Data.VacineConsumption; //lower is better

    }
}
