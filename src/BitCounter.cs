/*
 * Shows the StatusScreen's "Bits" value in the Text component on the same object, rebuilding the
 * string every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BitCounter : MonoBehaviour
{
    private Text TextRef;
    [SerializeField]
    public StatusScreen SS;

    void Awake()
    {
        TextRef = gameObject.GetComponent<Text>();
    }
    void Start()
    {
        
    }

    public void UpdateCounter()
    {
        TextRef.text = "Bits: " + SS.GetData("Bits");
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCounter();
    }
}
