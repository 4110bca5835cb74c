using UnityEngine;

/// <summary>
/// Projectile that moves sideways at a fixed speed and removes itself after TravelTime seconds.
/// </summary>
public class BulletScript : MonoBehaviour {
	Rigidbody2D rigidbody2d;
    public float BulletSpeed;
    public float DamageValue;
    float height;
    Sprite visual;
    PlayerManager player;
    public float TravelTime = 1f;
    float TravelDT;
    float Mod = 1f;

   // Use this for initialization
   void Awake () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
		// 2D physics reference
		rigidbody2d = gameObject.GetComponent<Rigidbody2D>();
	}
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Seconds alive, compared against TravelTime.
        TravelDT += Time.deltaTime;
    }

	// FixedUpdate is called at a fixed interval and is independent of frame rate.
    // Put Physics code here

	void FixedUpdate(){
        rigidbody2d.velocity = new Vector2( BulletSpeed, 0f);
        LocationCheck();
    }

    /// <summary>
    /// Direction is expected to be 1 or -1 to set which way the bullet flies.
    /// </summary>
    public void Setup(int Direction)
    {
        BulletSpeed *= Direction;
    }

private void LocationCheck()
    {
        if (TravelDT > TravelTime)
        {
            Destroy(gameObject);
        }
    }
   
}
