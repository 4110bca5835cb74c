using UnityEngine;

/// <summary>
/// Pickup that hands its buff to the player on contact and then removes itself.
/// </summary>
public class PowerUpData : MonoBehaviour
{
    public enum Upgrade {Blue, Red, Green, Health, superArmour, HyperShots}
    
    public Upgrade Status_Buff;
    
    void Awake()
    {
        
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
            // The player object is expected to have an AlterState method taking an Upgrade.
            Col.gameObject.SendMessage("AlterState", Status_Buff);
            // Destroying only after a Player contact means other collisions leave the pickup in
            // place.
            Destroy(gameObject);
        }
    }
}
