using UnityEngine;

/// <summary>
/// Holds the exit positions on each side of a tile, set in the inspector.
/// </summary>
public class TileInfo : MonoBehaviour
{
    [SerializeField]
    private int LeftExit;
    [SerializeField]
    private int RightExit;
    [SerializeField]
    private int TopExit;
    [SerializeField]
    private int BottomExit;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
