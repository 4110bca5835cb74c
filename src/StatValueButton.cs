/*
 * Drives one upgrade or refund button on the stats screen and its label. The label shows the
 * working value of the stat named by Button as a percentage of its starting value. Clicks forward
 * Cost, Value and a sign to StatusScreen, which does the arithmetic.
 */
using UnityEngine.UI;
using UnityEngine;

public class StatValueButton : MonoBehaviour
{
    private int BaseValue;
    public StatusScreen SS;
    private Button ButtonRef;
    [SerializeField]
    private Text TextRef;
    public string Button; //what Data do we want to collect from;
    public bool PositiveButton; //postive will increase, negative will decrease
    public bool EfficiencyButton; //Inverse positive and negative values
    public float Value;
    public int Cost;

    private SpriteRenderer SR;

 

    void Awake()
    {
        ButtonRef = GetComponent<Button>();
    }
    void Start()
    {

        // Example: MaxHealth 150 over base 100 gives 1.5, shown as 150%; FireRate 0.4 over 0.5
        // shows 80%.
        float Calc = SS.GetData(Button) / BaseData(Button);
        TextRef.text = Mathf.RoundToInt(Calc * 100) + "%";
    }

 
    /// <summary>
    /// True multiplies the stat by Value through IncreaseData, false divides it through
    /// DecreaseData; the sign of the cost comes from EFTest.
    /// </summary>
    public void IncreaseDecrease(bool Type) //incrementor for the button
    {
        if (Type)
        {
            SS.IncreaseData(Button, Cost, Value,EFTest());
        }
        else
        {
            SS.DecreaseData(Button, Cost, Value, EFTest());
        }

        
    }

    public void ButtonState(bool On)
    {
        ButtonRef.interactable = On;
        float Calc = SS.GetData(Button) / BaseData(Button);
        TextRef.text = Mathf.RoundToInt(Calc * 100) + "%";
    }

    public void UpdateValue()
    {
        float Calc = SS.GetData(Button) / BaseData(Button);
        TextRef.text = Mathf.RoundToInt(Calc * 100) + "%";
    }


    /// <summary>
    /// Efficiency stats are better when lower, so -1 flips the way Bits move: an efficiency button
    /// pays when decreasing and refunds when increasing.
    /// </summary>
    public float EFTest()
    {
        if (EfficiencyButton)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// Starting values matching the PlayerStats defaults, used as the denominator of the percentage
    /// label.
    /// </summary>
    private float BaseData(string In)
    {
        switch (In)
        {
            case "MaxHealth":
                return 100f;
                
            case "MaxE":
                return 100f;
               

            case "ECost":
                return 10f;
               

            case "ERecRate":
                return 1f;
                
            case "DLevel":
                return 1;
                
            case "FireRate":
                return 0.5f;
               
            case "ViCap":
                return 100f;

            case "ViCon":
                return 10f;
               
            case "VaCap":
                return 100f;
                

            case "VaCon":
                return 20f;
                

            default:
                return 0;
              
        }
    }

}
