/*
 * Generates a random path through a grid of rooms, then spawns one prefab per room. Start seeds
 * the walk from room 1, and BuildGrid calls DecideMove repeatedly; each call rolls a direction and
 * calls Move, which writes a type code into RoomTypes and appends the room to Pathing. BuildGrid
 * then reads RoomTypes back and instantiates prefabs through SelectRoom. RoomTypes is the shared
 * state: its Inspector-set length fixes the grid size, and CurRoom, PrevRoom and ReachedEnd carry
 * state across calls, so the walk must finish before the spawn loop runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MasterGridBuilder : MonoBehaviour
{
    /// <summary>
    /// Both dictionaries are keyed by their Count at insertion, so keys run 0, 1, 2 and so on, and
    /// they act as ordered lists in which a room may appear more than once.
    /// </summary>
    private Dictionary<int, int> Pathing = new Dictionary<int, int>();
    private Dictionary<int, int> OffRoute = new Dictionary<int, int>();
    /// <summary>
    /// Each slot holds a code written by Move. Slot i is drawn at grid cell i - 1, and slots still
    /// 0 at spawn time get Type0.
    /// </summary>
    [SerializeField]
    private int[] RoomTypes;
    [SerializeField]
    private int GridSizeX;
    [SerializeField]
    private float BlockDimensions;
    private int PrevRoom;
    [SerializeField]
    private int CurRoom = 1;
    private bool ReachedEnd;
    public GameObject Type0;

    public GameObject[] Type1;
    public GameObject[] Type2;
    public GameObject[] Type3;
    public GameObject[] Type4;

    

    public int Seed; 



    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Marks room 1 as type 1, then records room 2 in Pathing without a type; room 2's code is
        // written when the walk leaves it.
        Move(1);
        CurRoom++;
        Pathing.Add(Pathing.Count, CurRoom);
        
        
        BuildGrid();
      
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Maps a linear index row by row, with each row placed one block lower. With GridSizeX 4 and
    /// BlockDimensions 10, index 6 is column 2, row 1, giving (20, -10).
    /// </summary>
    Vector2 GridCoordinate(int i)
    {
        float X = (i % GridSizeX) * BlockDimensions;
        float Y = (i / GridSizeX) * BlockDimensions * -1;
        return new Vector2(X,Y);
    }

    /// <summary>
    /// Writes the code for the room the walk is on, not the room it moves to, so callers call Move
    /// before changing CurRoom. Codes -1 and 1 give 1, -3 gives 2, 3 gives 3, 4 gives 4, and any
    /// other code gives 0. Past the second-last slot, ReachedEnd is set instead.
    /// </summary>
    void Move(int Direction)
    {
        if (CurRoom <= RoomTypes.Length -2)
        {
            Pathing.Add(Pathing.Count, CurRoom);
            switch (Direction)
            {
                case -1:
                    RoomTypes[CurRoom] = 1;
                    break;
                case -3:
                    RoomTypes[CurRoom] = 2;
                    break;
                case 1:
                    RoomTypes[CurRoom] = 1;
                    break;
                case 3:
                    RoomTypes[CurRoom] = 3;
                    break;
                case 4:
                    RoomTypes[CurRoom] = 4;
                    break;
                default:
                    RoomTypes[CurRoom] = 0;
                    break;
            }
        }
        else
        {
            ReachedEnd = true;
        }
     
    }

    void DecideMove()
    {

        


        // Range(1, 10) gives 1 to 9: rolls 1 to 4 try left, 5 to 8 try right, and 9 tries to drop
        // a row.
        int Direction = Random.Range(1, 10);
        Debug.Log("Current room is! " + CurRoom + ": Random result is! " + Direction);



        // Stopping at Length - 2 keeps the CurRoom + 1 read below inside the array.
        if (CurRoom >= RoomTypes.Length -2)
        {
            ReachedEnd = true;
            return;
        }

        if (Direction == 1 || Direction == 2 || Direction == 3 || Direction == 4) /// If going left
        { 
                // An occupied neighbour makes DecideMove call itself for a fresh roll rather than
                // move.
                if (RoomTypes[CurRoom -1] == 0)   //if left is not occupied
                {   
                    // Columns 0 and 1 count as the left wall: the room is marked 3, the walk drops
                    // one row, the landing room is marked 2, and the walk steps right. For
                    // example, with GridSizeX 4, room 5 (column 1) becomes 3, room 9 becomes 2,
                    // and CurRoom ends at 10.
                    if (CurRoom % GridSizeX - 1 <= 0) ///Wall searching left, and up
                    {
                        Move(3);
                        CurRoom += GridSizeX;
                        Move(-3);
                        CurRoom += 1;
                    }
                     
                    else if ((CurRoom % GridSizeX) + 1 != 0)
                    {
                        Move(-1);
                        CurRoom += -1;
                    }

                    else
                    {
                        DecideMove();
                    }
                }
                else
                {
                    

                    DecideMove();
                } 
        }

        else if( Direction == 5 || Direction == 6 || Direction == 7 || Direction == 8 )
        {
            
                if (RoomTypes[CurRoom +1] == 0) //IF dec isn't occupied on the right
                {
                    
                    // The last column is the right wall and mirrors that case, stepping left after
                    // the drop; column 0 retries instead of moving right.
                    if ( CurRoom % GridSizeX + 1 >= GridSizeX)
                    {
                        Move(3);
                        CurRoom += GridSizeX; //TOP AND RIGHT
                        Move(-3);
                        CurRoom += -1;
                    }

                    else if ((CurRoom % GridSizeX) + 1 != 1) ///Keeps it from spawning in the first X
                    {
                        Move(1);
                        CurRoom += 1;   //RIGHT
                    }
                    
                    else
                    {
                        DecideMove();
                    }
                }
                else
                {
                    DecideMove();
                }
        }
        
        else
        {
            // If the slot below would lie past the end of RoomTypes, the walk ends instead of
            // dropping.
            if (CurRoom > RoomTypes.Length - GridSizeX - 1)
            {
                ReachedEnd = true;
            }
                //At least one exit ALWAYS faces downwards
            else if (RoomTypes[CurRoom + GridSizeX] == 0) ///IF dec isn't occupied on top
            {
                Move(3);
                CurRoom += GridSizeX;
                Move(-3);
                
                // Range(1, 5) gives 1 to 4: 1 or 2 prefer a step left and 3 or 4 a step right. A
                // wall forces the other side, and the room beyond the step is offered to OffRoute.
                int Directive = Random.Range(1, 5);

                if (Directive == 1 || Directive == 2) //NEW occupied by LEFT or TOP
                {
                   
                    if(CurRoom % GridSizeX - 1 <= 0)
                    {
                        
                        CurRoom += 1;
                        AddPossibleOffRoute(1);
                    }
                    //If NEW is at the wall, spawn to the right instead
                    else
                    {
                        
                        CurRoom += -1; //Continue Left
                        AddPossibleOffRoute(-1);
                    } 
                }
                
                else if (Directive == 3 || Directive == 4)
                {
                    
                    if((CurRoom % GridSizeX) + 1 >= GridSizeX)
                    {
                        
                        CurRoom += -1; //NEW occupied by RIGHT, Go LEFT ;
                        AddPossibleOffRoute(-1);
                    }

                    else
                    {
                        
                        CurRoom += 1;
                        AddPossibleOffRoute(1);
                    }
                    
                }
                ///Current Room is Now new room, is occupied //
                else
                {
                    DecideMove();
                }
            }


            else
            {
                
                DecideMove(); //Try moving left and right again
            }
        }

        
    }
    /// <summary>
    /// Only codes 0 to 4 spawn anything; any other code leaves its cell empty.
    /// </summary>
    void BuildGrid()
    {   for (int i = 0; i <= RoomTypes.Length - 2; i++)  /// i is all the valid rooms
        {
           DecideMove();
           // Stops once the walk passes the last room, whatever RoomTypes.Length is.
           if (CurRoom > RoomTypes.Length - 2 || ReachedEnd == true)
            { 
                break;
            }
        }

        for (int i = 1; i < RoomTypes.Length - 1; i++)  /// i is all the valid rooms
        {
            int TypeSearch = RoomTypes[i];
            switch (TypeSearch)
            {
                case 0:
                    Vector2 Coordinate = GridCoordinate(i - 1);
                    Instantiate(Type0, Coordinate, Quaternion.identity);
                    break;
                    
                case 1:
                    SelectRoom(Type1, i);
                    break;
                  
                case 2:
                    SelectRoom(Type2, i);
                    break;
                  
                case 3: SelectRoom(Type3, i);  
                    break;
                  
                case 4: SelectRoom(Type4, i);
                    break;

            }

        }
    }

    /// <summary>
    /// Spawns a random prefab from Type at slot i's cell only when the draw differs from PrevRoom;
    /// a repeated draw places nothing and leaves PrevRoom unchanged.
    /// </summary>
    void GetRoom(GameObject[] Type, int i)
    {
        // The upper bound is excluded, so any prefab may be chosen.
        int Spawn = Random.Range(0, Type.Length);
        
        if(Spawn != PrevRoom && Spawn >= 0 && Spawn < Type.Length)
        {
            PrevRoom = Spawn;
            Vector2 Coordinate = GridCoordinate(i - 1);
            Instantiate(Type[Spawn], Coordinate, Quaternion.identity);
        }
    }
    /// <summary>
    /// Keeps neighbouring slots of the same code from sharing a prefab index. When slot i - 1 has
    /// the same code, the previous call (for i above 1) used the same array and left its index in
    /// PrevRoom, so a matching draw is stepped back by one. With 3 prefabs and PrevRoom 0, a draw
    /// of 0 becomes -1 and wraps to 2. A different code skips this check, and every branch stores
    /// the new index.
    /// </summary>
    void SelectRoom(GameObject[] Type, int i)
    {
       int TypeValue = RoomTypes[i];
       int CompareValue = RoomTypes[i -1];
    
        if(TypeValue == CompareValue)
        {
            int Spawn = Random.Range(0, Type.Length);
            if (Spawn == PrevRoom)
            {
                // Stepping back from index 0 wraps to the last prefab.
                Spawn--;
                
                if(Spawn < 0)
                {
                    Spawn = Type.Length - 1;
                    PrevRoom = Spawn;
                    Vector2 Coordinate = GridCoordinate(i - 1);
                    Instantiate(Type[Spawn], Coordinate, Quaternion.identity);
                    Debug.Log("Room value is: " + Spawn +". Room Type is: " + Type[0].name);
                }

                else
                {
                    PrevRoom = Spawn;
                    Vector2 Coordinate = GridCoordinate(i - 1);
                    Instantiate(Type[Spawn], Coordinate, Quaternion.identity);
                    Debug.Log("Room value is: " + Spawn + ". Room Type is: " + Type[0].name);
                }
            }
            
            else
            {
                PrevRoom = Spawn;
                Vector2 Coordinate = GridCoordinate(i - 1);
                Instantiate(Type[Spawn], Coordinate, Quaternion.identity);
                Debug.Log("Room value is: " + Spawn + ". Room Type is: " + Type[0].name);
            }
        }
        else
        {
            
            int Spawn = Random.Range(0, Type.Length);
            PrevRoom = Spawn;
            Vector2 Coordinate = GridCoordinate(i - 1);
            Instantiate(Type[Spawn], Coordinate, Quaternion.identity);
            Debug.Log("Room value is: " + Spawn + ". Room Type is: " + Type[0].name);
        }
    }

    bool HasReachedEnd()
    {
        if (CurRoom > RoomTypes.Length - 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the room one step further in direction Dir within the same row; a step that would
    /// cross a row edge, or a Dir of 0, records nothing. For example, with GridSizeX 4, CurRoom 7
    /// and Dir 1, 3 + 1 is not below 4, so nothing is added.
    /// </summary>
    void AddPossibleOffRoute(int Dir)
    {
        if (Dir > 0 && CurRoom % GridSizeX + Dir < GridSizeX) 
        {
            OffRoute.Add(OffRoute.Count, CurRoom + Dir);
        }

        else if(Dir < 0 && CurRoom % GridSizeX + Dir >= 0)
        {
            OffRoute.Add(OffRoute.Count, CurRoom + Dir);
        }
    }

    void FinalBuild()
    {
    }
} 
