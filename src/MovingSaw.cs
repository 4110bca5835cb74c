/*
 * Spins and shuttles a Rigidbody2D each frame. TurnSaw adds TurnSpeed degrees to its rotation per
 * frame, and MoveSaw sets horizontal velocity from MoveSpeed and Direction, reversing Direction
 * once LoopDT reaches LoopTime.
 */
using UnityEngine;

public class MovingSaw : MonoBehaviour
{
    [SerializeField]
    public float TurnSpeed;
    [SerializeField]
    public float MoveSpeed;
    [SerializeField]
    public float Direction;
    private Rigidbody2D Actor;
    [SerializeField]
    public float LoopTime;
    private float LoopDT;
    private void Awake()
    {
        Actor = GetComponent<Rigidbody2D>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        LoopDT += Time.deltaTime;
        TurnSaw();
        MoveSaw();
      
        
    }

    void TurnSaw()
    {
        Actor.rotation += TurnSpeed;
    }
    void MoveSaw()
    {
        Actor.velocity = new Vector2(MoveSpeed * Direction, Actor.velocity.y);
        // This frame's velocity is set before the flip, so a reversal takes effect on the next
        // frame.
        if (LoopDT >= LoopTime)
        {
            Direction *= -1;
            LoopDT = 0;
        }
    }
}
