/*
 * Chooses a prefab array for a room from an entrance number and a travel direction, and writes two
 * exit numbers into Exits as a side effect. SelectType branches on Dir, then on Entrance. It draws
 * at random where several arrays fit and returns a fixed array otherwise. Callers must read Exits
 * after the call, because every matching branch overwrites both slots while a null result leaves
 * the earlier values in place.
 */
using UnityEngine;

public class BackWardsT_Tile : MonoBehaviour
{
    /// <summary>
    /// Every array is filled in the Inspector and handed back whole, so the caller picks the single
    /// prefab from it.
    /// </summary>
    [SerializeField]
    private GameObject[] Tile1_3_1;
    [SerializeField]
    private GameObject[] Tile3_3_3;
    [SerializeField]
    private GameObject[] Tile2_3_2;
    [SerializeField]
    private GameObject[] Tile1_1_1;
    [SerializeField]
    private GameObject[] Tile0_3_1;
    [SerializeField]
    private GameObject[] Tile1_1_0;
    /// <summary>
    /// Holds the two exits that SelectType records.
    /// </summary>
    private int[] Exits = new int[2];
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Right with entrance 1 draws among three arrays, Left and Up with entrance 1 draw among two,
    /// and Up with entrance 3 draws among four. The remaining Right and Left entrances 0, 2 and 3
    /// map to one array each. For example, Right with entrance 1 and a roll of 2 sets Exits to {0,
    /// 1} and returns Tile1_1_0.
    /// </summary>
    GameObject[] SelectType(int Entrance, SubTile.Direction Dir)
    {
        if (Dir == SubTile.Direction.Right)
        {
            if (Entrance == 1)
            {
                // Random.Range with int arguments excludes the upper bound, so this gives 0 to 2.
                switch(Random.Range(0, 3))
                {
                    case 0:
                        Exits[0] = 1; Exits[1] = 3;
                        return Tile1_3_1;
                    case 1:
                        Exits[0] = 1;Exits[1] = 1;
                        return Tile1_1_1;
                    case 2:
                        Exits[0] = 0; Exits[1] = 1;
                        return Tile1_1_0;
                }
            }
            else if (Entrance == 2)
            {
                {
                    Exits[0] = 2; Exits[1] = 3;
                    return Tile2_3_2;
                }
            }
            else if (Entrance == 3)
            {
                {
                    Exits[0] = 3;
                    Exits[1] = 3;
                    return Tile3_3_3;
                }

            }
            else if (Entrance == 0)
            {
                {
                    Exits[0] = 1; Exits[1] = 3;
                    return Tile0_3_1;
                }
            }
        }
        else if (Dir == SubTile.Direction.Left)
        {
            if (Entrance == 1)
            {
                // Range(0, 2) yields 0 or 1, so Left with entrance 1 never offers Tile1_1_0.
                switch (Random.Range(0, 2))
                {
                    case 0:
                        Exits[0] = 1; Exits[1] = 3;
                        return Tile1_3_1;
                    case 1:
                        Exits[0] = 1;
                        Exits[1] = 1;
                        return Tile1_1_1;
                        
                }
            }
            else if (Entrance == 2)
            {
                {
                    Exits[0] = 2; Exits[1] = 3;
                    return Tile2_3_2;
                }
            }
            else if (Entrance == 3)
            {
                {
                    Exits[0] = 3;
                    Exits[1] = 3;
                    return Tile3_3_3;
                }

            }
            else if (Entrance == 0)
            {
                {
                    Exits[0] = 0; Exits[1] = 3;
                    return Tile0_3_1;
                }
            }


    }
        else if (Dir == SubTile.Direction.Up)
        {
            if (Entrance == 1)
            {
                switch (Random.Range(0, 2))
                {
                    case 0:
                        Exits[0] = 1;
                        Exits[1] = 1;
                        return Tile1_1_1;
                    case 1:
                        Exits[0] = 1;
                        Exits[1] = 1;
                        return Tile1_1_0;
                        
                }
            }
            else if (Entrance == 3)
            {
                // Range(0, 4) yields 0 to 3, one case per array, so each of the four arrays is
                // equally likely.
                switch (Random.Range(0, 4))
                {
                    case 0:
                        Exits[0] = 1;
                        Exits[1] = 1;
                        return Tile1_3_1; 
                    case 1:
                        Exits[0] = 2;
                        Exits[1] = 2;
                        return Tile2_3_2;
                    case 2:
                        Exits[0] = 3; Exits[1] = 3;
                        return Tile3_3_3;
                    case 3:
                        Exits[0] = 0; Exits[1] = 1;
                        return Tile0_3_1;
                        
                }
            }


    }
        // Reached by Down, by entrances outside 0 to 3, and by Up with entrance 0 or 2.
        return null;
}
}
