using UnityEngine;

/// <summary>
/// Keeps a player prefab, the current player instance and a shared modifier that defaults to 1.
/// </summary>
public class GameMaster : MonoBehaviour
{

    public GameObject P_Player;
    public GameObject Cur_Player;
    public float Mod = 1;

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
}
