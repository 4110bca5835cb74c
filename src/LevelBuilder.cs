/*
 * Declares the room record, the direction and room-kind enums, and the bounds and cursor fields
 * for a path-based level layout. BuildPath repeats its loop until ReachedEnd is true, and AddRoom
 * draws a value only for a room with nonzero X and Y entered from the left.
 */
using UnityEngine;

public class LevelBuilder : MonoBehaviour
{

    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
        None
    }

    /// <summary>
    /// SetupRoomData overwrites all four fields in one call, matching the four-argument
    /// constructor; the parameterless constructor sets index 0, Direction.None, RoomType.Empty and
    /// no downward move.
    /// </summary>
    public class RoomData
    {
        public int RoomIndex;
        public Direction RoomDir;
        public RoomType Type;
        public bool MoveDown;

        RoomData()
        {
            RoomIndex = 0;
            RoomDir = Direction.None;
            Type = RoomType.Empty;
            MoveDown = false;
        }

        RoomData(int Index, Direction Dir, RoomType RoomT,bool Down)
        {
            RoomIndex = Index;
            RoomDir = Dir;
            Type = RoomT;
            MoveDown = Down;
        }

        public void SetupRoomData(int Index, Direction Dir, RoomType RoomT, bool Down)
        {
            RoomIndex = Index;
            RoomDir = Dir;
            Type = RoomT;
            MoveDown = Down;
        }

   
    }

    public enum RoomType
    {
        Empty,
        Left_Right,
        Left_Right_Down,
        All
    }
    public int X_Bounds;
    public int Y_Bounds;
    private int Cur_X;
    private int Cur_Y;
    private int Prev_X;
    private int Prev_Y;
    private bool ReachedEnd;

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

    public void BuildPath()
    {
        do
        {
           
        } while (!ReachedEnd);
    }

    void AddRoom(int X, int Y, Direction CameFrom)
    {
        if (X != 0 && Y != 0 && CameFrom == Direction.Left)
        {
            // Integer Range excludes 4, so the draw is 1, 2 or 3.
            int Djump = Random.Range(1, 4);
        }
    }

}
