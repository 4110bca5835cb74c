/*
 * Swaps the SpriteRenderer's sprite as the pointer enters, leaves and releases over this object's
 * collider. On release it also forwards the configured Button string to the MenuController.
 */
using UnityEngine;


public class ButtonStyle : MonoBehaviour
{
    [SerializeField]
    private Sprite Standby;
    [SerializeField]
    private Sprite Hovered;
    [SerializeField]
    private Sprite Clicked;
    [SerializeField]
    private string Button;
    [SerializeField]
    private MenuController Con;

    
    private SpriteRenderer SR;

    // Start is called before the first frame update
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
    }

    private void OnMouseUp()
    {
        // Clicked stays shown until the pointer exits, which restores Standby.
        SR.sprite = Clicked;
        Con.RecieveInput(Button);
        Debug.Log(Button);
    }

    private void OnMouseEnter()
    {
        SR.sprite = Hovered;
    }

    private void OnMouseExit()
    {
        SR.sprite = Standby;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
