using UnityEngine;

/// <summary>
/// Passes this button's configured name to the menu controller when it is invoked, for example from
/// a UI event.
/// </summary>
public class ButtonScript : MonoBehaviour
{
    [SerializeField]
    private MenuController Con;
    [SerializeField]
    private string Button;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SendInput()
    {
        // Con must be assigned in the inspector; the name string must match what the controller
        // expects.
        Con.RecieveInput(Button);
        Debug.Log("responding");
    }
}
