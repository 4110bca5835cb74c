/*
 * Drives a Rigidbody2D back and forth horizontally. Update adds frame time to LoopDT, flips
 * Direction's sign each time LoopTime elapses, then sets horizontal velocity to MovementSpeed
 * times Direction while keeping vertical velocity. With Direction 1, speed 2 and LoopTime 3, it
 * moves right at 2 units per second for about three seconds, then left.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    [SerializeField]
    public float MovementSpeed;
    [SerializeField]
    public int Direction;

    private Rigidbody2D Actor;

    [SerializeField]
    public float LoopTime;
    private float LoopDT;

    [SerializeField]
    public GameObject Player;

    private PlayerController Ref;
   
    private void Awake()
    {
        Actor = GetComponent<Rigidbody2D>();
        Ref = Player.GetComponent<PlayerController>();
    }

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        LoopDT += Time.deltaTime;

        if (LoopDT >= LoopTime)
        {
            Direction = Direction * -1;
            LoopDT = 0;
        }
        
       Actor.velocity = new Vector2(MovementSpeed * Direction, Actor.velocity.y);
    }
}
