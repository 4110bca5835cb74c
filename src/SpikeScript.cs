using UnityEngine;

/// <summary>
/// Spike that launches the player upward and deals scaled damage on contact.
/// </summary>
public class SpikeScript : MonoBehaviour
{
    [SerializeField]
    public float DamageValue;
    [SerializeField]
    public float Mod;
    [SerializeField]
    public float LaunchHeight;
    private float TrueDamage;

    void Awake()
    {
        // Damage is fixed in Awake, so changing DamageValue or Mod later has no effect; for
        // example 10 times 1.5 gives 15.
        TrueDamage = DamageValue * Mod;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "Player")
        {
            // The launch is sent before the damage, so the player receives ForceJump first.
            Col.gameObject.SendMessage("ForceJump", LaunchHeight);
            Col.gameObject.SendMessage("ApplyDamage", TrueDamage);
            
        }
        
    }
}
