/*
 * Holds one sub-grid's room list and places rooms on a three-column layout. Awake caches the three
 * tile-picker components on the same object. Setup stores a position, reads the exit from the last
 * room (slot 0, or slot 1 for the Type2 variant), and calls BuildSubGrid, which scales the
 * position by 20.48 and walks the list computing grid coordinates. FindTile passes the previous
 * room's exit to Horizontal_Tile for LeftRight rooms and stores the exits it returns.
 */
using UnityEngine;

public class SubTile : MonoBehaviour
{
    [System.Serializable]
    public class RoomData
    {
        public int GridLocation;
        public Direction Dir;
        public Type RType;
        public int[] Exits;

        RoomData(int SRoom, Direction SDir, Type NRType, int[] Ex, int Prev)
        {
            GridLocation = SRoom;
            Dir = SDir;
            RType = NRType;
            Exits = Ex;
        }
    }

    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
    }

    public enum Type
    {
        None,
        LeftRight,
        LeftRightDown,
        LeftRightUp,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft,
        TopDown,
        All
    }

    public enum TileType
    {
        Type0,
        Type1,
        Type2,
        Type3
    }



    [SerializeField]
    public RoomData[] Rooms;
    
    [SerializeField]
    private TileType Variant;
    private Horizontal_Tile Horizontal;
    private TJunction_Tile TJunction;
    private BackWardsT_Tile BottomT;
    /// <summary>
    /// 61.44 is three times the 20.48 factor that BuildSubGrid applies to XLoc and YLoc.
    /// </summary>
    float Dimension = 61.44f; //DEFAULT IS 61.44
    public float XLoc;
    public float YLoc;
    public int RoomsPlaced;
 
    void Awake()
    {
        Horizontal = GetComponent<Horizontal_Tile>();
        TJunction = GetComponent<TJunction_Tile>();
        BottomT = GetComponent<BackWardsT_Tile>();
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  
    /// <summary>
    /// Scales XLoc and YLoc in place, so repeated calls compound; Setup reassigns them first.
    /// </summary>
    public void BuildSubGrid()
    {
        YLoc = YLoc * 20.48f;
        XLoc = XLoc *  20.48f;

        for (int i = 0; i < Rooms.Length - 1; i++)  /// i is all the valid rooms
        {
            Vector2 Coordinate = GridCoordinate(Rooms[i].GridLocation);
        }
    }

    /// <summary>
    /// The cases that read Rooms[Index - 1] need Index to be at least 1. Where the previous room
    /// has two exits, the down and up cases take the second.
    /// </summary>
    void FindTile(int Index, Vector2 Loc)
    {
        Type Rt = Rooms[Index].RType;
        int PrevEx;
        switch (Rt)
        {
            case Type.LeftRight:
                PrevEx = Rooms[Index - 1].Exits[0];
                Rooms[Index].Exits = Horizontal.Startup(PrevEx, Loc, Rooms[Index].Dir);
                break;
            
            case Type.LeftRightDown:
                if (Rooms[Index - 1].Exits.Length > 1)
                {
                   PrevEx = Rooms[Index -1].Exits[1];
                }

                else
                {
                    PrevEx = Rooms[Index - 1].Exits[0];
                }
                break;
            case Type.LeftRightUp:
                if (Rooms[Index - 1].Exits.Length > 1)
                {
                    PrevEx = Rooms[Index - 1].Exits[1];
                }

                else
                {
                    PrevEx = Rooms[Index - 1].Exits[0];
                }
                break;
            case Type.BottomLeft:
                break;

        }
    }


    /// <summary>
    /// Index 4 with XLoc and YLoc at 0 gives (61.44, 61.44): column 4 % 3 = 1 and row 4 / 3 = 1.
    /// Rows add to Y, while YLoc is subtracted.
    /// </summary>
    Vector2 GridCoordinate(int i)  ///Takes in the linear index of a grid and outputs its coordinates
    {
        float X = (i % 3) * (Dimension) + XLoc;
        float Y = ((i / 3) * Dimension) + (YLoc *-1);
        return new Vector2(X, Y);
    }

    public int Setup(int X, int Y ,int Type, int Ent)
    {
        XLoc = X;
        YLoc = Y;
        
            
        if (Variant != TileType.Type2)
        {
            int Exit = Rooms[Rooms.Length - 1].Exits[0];
            BuildSubGrid();
            return Exit;
        }

        else
        {
            int Exit = Rooms[Rooms.Length - 1].Exits[1];
            BuildSubGrid();
            return Exit;
        }
    }
}
