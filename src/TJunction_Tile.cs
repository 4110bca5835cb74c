using UnityEngine;

/// <summary>
/// Holds the T-junction tile sets and an exit field; there is no selection logic in this class.
/// </summary>
public class TJunction_Tile : MonoBehaviour
{

    [SerializeField]
    private GameObject[] Tile1_1_1;
    [SerializeField]
    private GameObject[] Tile2_1_2;
    [SerializeField]
    private GameObject[] Tile3_1_3;
    [SerializeField]
    private GameObject[] Tile1_3_1;
    [SerializeField]
    private GameObject[] Tile0_3_1;
    [SerializeField]
    private GameObject[] Tile1_0_1;
    [SerializeField]
    private GameObject[] Tile1_3_;
    private int Exit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
