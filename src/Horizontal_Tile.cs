/*
 * Spawns one horizontal room tile and reports where its path leaves. Startup asks SelectType for a
 * prefab array matching the entrance number and direction, picks one prefab from it at random,
 * instantiates it at Loc, and returns the exit SelectType stored in the shared Exit field, so the
 * two calls must stay in that order. Under Right, array TileA_B serves entrance A with exit B.
 * Under Left the same arrays are read the other way round, entrance B with exit A.
 */
using UnityEngine;

public class Horizontal_Tile : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Tile3_3;
    [SerializeField]
    private GameObject[] Tile2_2;
    [SerializeField]
    private GameObject[] Tile1_1;
    [SerializeField]
    private GameObject[] Tile1_3;
    [SerializeField]
    private GameObject[] Tile3_1;
    [SerializeField]
    private GameObject[] Tile2_1;
    [SerializeField]
    private GameObject[] Tile3_2;
    [SerializeField]
    private GameObject[] Tile0_0;
    [SerializeField]
    private GameObject[] Tile1_0;
    [SerializeField]
    private GameObject[] Tile0_1;
    [SerializeField]
    private GameObject[] Tile2_0;
    [SerializeField]
    private GameObject[] Tile0_2;
    [SerializeField]
    private GameObject[] Tile3_0;
    [SerializeField]
    private GameObject[] Tile0_3;
    /// <summary>
    /// Written by SelectType on every matching branch; the Tile0_0 fallbacks leave the previous
    /// value in place.
    /// </summary>
    private int Exit;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Under Right, entrances 0 and 3 choose among four arrays and entrances 1 and 2 among three.
    /// Under Left, entrances 0 and 1 choose among four and entrances 2 and 3 among three. For
    /// example, Right with entrance 2 and a roll of 1 sets Exit to 1 and returns Tile2_1.
    /// </summary>
    GameObject[] SelectType(int Entrance ,SubTile.Direction Dir)
    {
        if (Dir == SubTile.Direction.Right)
        {
            
            if (Entrance == 1)
            {
                // The integer upper bound is excluded, so cases 0 to 2 occur here.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        Exit = 1;
                        return Tile1_1;
                    case 1:
                        Exit = 0;
                        return Tile1_0;
                    case 2:
                        Exit = 3;
                        return Tile1_3;
                }
            }
            // Entrance 1 always returns inside the switch above, so this plain if behaves like the
            // else-if chain that follows.
            if (Entrance == 2)
            {
                switch (Random.Range(0, 3))
                {
                    case 0:
                        Exit = 0;
                        return Tile2_0;
                    case 1:
                        Exit = 1;
                        return Tile2_1;
                    case 2:
                        Exit = 2;
                        return Tile2_2;
                }
            }
            else if (Entrance == 3)
            {
                switch (Random.Range(0, 4)) {
                    case 0:
                        Exit = 0;
                        return Tile3_0;
                    case 1:
                        Exit = 2;
                        return Tile3_2;
                    case 2:
                        Exit = 3;
                        return Tile3_3;
                    case 3:
                        Exit = 1;
                        return Tile3_1;
                        
                    } 
            }
            else if(Entrance == 0)
            {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        Exit = 0;
                        return Tile0_0;
                    case 1:
                        Exit = 1;
                        return Tile0_1;
                    case 2:
                        Exit = 2;
                        return Tile0_2;
                    case 3:
                        Exit = 3;
                        return Tile0_3;
                    
                }
            }
            // A Right entrance outside 0 to 3 ends here.
            return Tile0_0;
        }




        else if (Dir == SubTile.Direction.Left)
        {
            if (Entrance == 0)
            {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        Exit = 0;
                        return Tile0_0;
                    case 1:
                        Exit = 1;
                        return Tile1_0;
                    case 2:
                        Exit = 2;
                        return Tile2_0;
                    case 3:
                        Exit = 3;
                        return Tile3_0;

                }
            }



            if (Entrance == 1)
            {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        Exit = 0;
                        return Tile0_1;
                    case 1:
                        Exit = 1;
                        return Tile1_1;
                    case 2:
                        Exit = 2;
                        return Tile2_1;
                    case 3:
                        Exit = 3;
                        return Tile3_1;

                }
            }

            if (Entrance == 2)
            {
                // Left with entrance 2 has no case for exit 1, so it leads to exit 0, 2 or 3.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        Exit = 0;
                        return Tile0_2;
                    
                    case 1:
                        Exit = 2;
                        return Tile2_2;
                    case 2:
                        Exit = 3;
                        return Tile3_2;

                }
            }


            else if(Entrance == 3)
            {
                switch (Random.Range(0, 3))
                {
                    case 0:
                        Exit = 0;
                        return Tile0_3;
                    
                    case 1:
                        Exit = 1;
                        return Tile1_3;
                    case 2:
                        Exit = 3;
                        return Tile3_3;

                }
            }
            
        }
            

        // Up, Down, and Left with an entrance outside 0 to 3 fall through to Tile0_0.
        return Tile0_0;
    }
    /// <summary>
    /// Loc is used as the world position with no rotation, and the result is a new one-element
    /// array. For example, Right with entrance 1 and a roll of 2 yields {3}.
    /// </summary>
    public int[] Startup(int Entrance, Vector2 Loc, SubTile.Direction Dir)
    {

        GameObject[] Type = SelectType(Entrance, Dir);
        // The upper bound is excluded, so any prefab of the set may be picked.
        int Spawn = Random.Range(0, Type.Length);

        Instantiate(Type[Spawn], Loc, Quaternion.identity);
        return new int[] {Exit };
    }
}
