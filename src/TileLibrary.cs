using UnityEngine;

/// <summary>
/// Inspector-filled prefab lists grouped by opening layout; the suffixes separate two sets.
/// </summary>
public class TileLibrary : MonoBehaviour
{
    public GameObject[] All_B;
    public GameObject[] LeftRight_B;
    public GameObject[] LeftRightDown_B;
    public GameObject[] LeftRightUp_B;
    public GameObject[] All_T;
    public GameObject[] LeftRight_T;
    public GameObject[] LeftRightDown_T;
    public GameObject[] LeftRightUp_T;
    public GameObject[] UpRight_T;
    public GameObject[] UpLeft_T;
    public GameObject[] DownRight_T;
    public GameObject[] DownLeft_T;

    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
