/*
 * Keeps one set of player stats alive across scene loads and stores it as JSON in PlayerStat.dat
 * under the persistent data path. The first instance to wake becomes the static Stats, survives
 * scene changes and loads the file; later copies destroy themselves. When the file is missing, it
 * is first written from the default stats. Menus read the live stats and replace them through
 * UpdateAllData, which saves at once, and PassDataToPlayer hands the values to a StatusController.
 */
using System.IO;
using UnityEngine;

public class PlayerStatusOBJ : MonoBehaviour
{
    public static PlayerStatusOBJ Stats;

    public int GameBits;
    private PlayerStats CurrentData = new PlayerStats();
    private PlayerStats BaseValues = new PlayerStats();

    /// <summary>
    /// Serializable with public fields so JsonUtility can write and read every value; the
    /// parameterless constructor supplies the starting stats that Respec and StatValueButton's base
    /// values repeat.
    /// </summary>
    [System.Serializable]
        public class PlayerStats
    {
        public int Bits;
        public int UsedBits;
        public int Difficulty;
     
        public float MaxHealth;
        public float EnergyCapacity;
        public float EnergyEfficiency;
        public float EnergyRecoveryRate;
        public float DamageLevel;
        public float FireRate;
        public float VirusCapacity;
        public float VirusConsumption;
        public float VacineCapacity;
        public float VacineConsumption;
     
        public PlayerStats (int IBits,int OldBits, int Dif, float Mhealth, float Menergy, float Ecost, float ERec, float Dlevel, float FRate, float ViCap, float ViCon, float VaCap, float VaCon)
        {
            Bits = IBits;
            UsedBits = OldBits;
            Difficulty = Dif;
            MaxHealth = Mhealth;
            EnergyCapacity = Menergy;
            EnergyEfficiency = Ecost;
            EnergyRecoveryRate = ERec;
            DamageLevel = Dlevel;
            FireRate = FRate;
            VirusCapacity = ViCap;
            VirusConsumption = ViCon;
            VacineCapacity = VaCap;
            VacineConsumption = VaCon;
        }
        public PlayerStats ()
        {
            Bits = 500;
            UsedBits = 0;
            Difficulty = 1;
            MaxHealth = 100f;
            EnergyCapacity = 100f;
            EnergyEfficiency = 10f; //lower is better
            EnergyRecoveryRate = 1f;
            DamageLevel = 1f;
            FireRate = 0.5f; //lower is better  
            VirusCapacity = 100f;
            VirusConsumption = 10f; //lower is better
            VacineCapacity = 100f;
            VacineConsumption = 20f; //lower is better
        }



    }

    void Awake()
    {
        // A null Stats means this is the first instance; any other instance that is not the
        // registered one is removed, so only one survives.
        if(Stats == null)
        {
            DontDestroyOnLoad(gameObject);
            Stats = this;
            Load();
        }
         else if(Stats != this)
        {
            Destroy(gameObject);
        }
        Debug.Log(Application.persistentDataPath + "/PlayerStat.dat");
    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(CurrentData.MaxHealth);
    }

    /// <summary>
    /// Returns the live CurrentData object itself, so changes made through the result alter the
    /// stats held here; StatusScreen copies the fields out before editing.
    /// </summary>
    public PlayerStats SendStatCopy()
    {
        return CurrentData;
    }

    public void Save()
    {
        FileStream FS = File.Open(Application.persistentDataPath + "/PlayerStat.dat", FileMode.Create);
        StreamWriter SW = new StreamWriter(FS);
        SW.Write(JsonUtility.ToJson(CurrentData));
        SW.Close();
    }
    public void Load()
    {
        // With no file, Save writes the current defaults and the recursive Load reads them back,
        // so CurrentData comes from the file on both paths.
        if (File.Exists(Application.persistentDataPath + "/PlayerStat.dat"))
        {
            FileStream FS = File.Open(Application.persistentDataPath + "/PlayerStat.dat", FileMode.Open);
            StreamReader SR = new StreamReader(FS);
            PlayerStats LoadStats = JsonUtility.FromJson<PlayerStats>(SR.ReadToEnd());
            CurrentData = LoadStats;
            SR.Close();

        }
        else
        {
            Save();
            Load();
        }
    }

    public void ClearSave()
    {
        if (File.Exists(Application.persistentDataPath + "/PlayerStat.dat"))
        {
            // The start stats are written back, so the next Load reads them.
            CurrentData = new PlayerStats();
            Save();
           
        }
    }

    /// <summary>
    /// Keeps the passed object as CurrentData without copying it, then writes it to disk;
    /// StatusScreen.Confirm gives its working object a fresh instance right after calling this, so
    /// later edits do not reach the saved stats.
    /// </summary>
    public void UpdateAllData(PlayerStats NewStat)
    {
        CurrentData = NewStat;
        Save();
    }

    /// <summary>
    /// Changes only the in-memory value; it reaches the file on the next Save.
    /// </summary>
    public void IncreaseDifficulty(int NewValue)
    {
        CurrentData.Difficulty = NewValue;
    }
    public int GetDif()
    {
        return CurrentData.Difficulty;
    }

    public void PassDataToPlayer(StatusController Ref)
    {
        // The virus and vaccine values are passed consumption first, then capacity, unlike the
        // field order of PlayerStats.
        Ref.SetupStatus("B", CurrentData.MaxHealth, CurrentData.EnergyCapacity, CurrentData.EnergyEfficiency, CurrentData.EnergyRecoveryRate,
            CurrentData.DamageLevel, CurrentData.FireRate, CurrentData.VirusConsumption, CurrentData.VirusCapacity, 
            CurrentData.VacineConsumption, CurrentData.VacineCapacity);
    }
}
