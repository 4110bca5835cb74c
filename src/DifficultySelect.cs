/*
 * Reads a number from the attached InputField and passes it to the shared PlayerStatusOBJ.Stats as
 * the new difficulty, but only when it is not lower than the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultySelect : MonoBehaviour
{
    InputField IF;

    void Awake()
    {
        IF = GetComponent<InputField>();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void NewDifficulty(int Diff)
    {
        PlayerStatusOBJ.Stats.IncreaseDifficulty(Diff);
    }

    public void UpdateField()
    {
        // int.Parse throws a FormatException on empty or non-numeric text.
        int Val = int.Parse(IF.text);

        if(Val < PlayerStatusOBJ.Stats.GetDif())
        {
        }
        else if(Val >= PlayerStatusOBJ.Stats.GetDif())
        {
            NewDifficulty(Val);
        }
    }
}
