using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game-over panel showing the collected bit total, with a way back to the main menu.
/// </summary>
public class GameOver : MonoBehaviour
{
    [SerializeField]
    private Text Bits;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndSetup()
    {

        // Activates the panel first, so it can stay inactive until the game ends.
        gameObject.SetActive(true);
        Bits.text = PlayerStatusOBJ.Stats.GameBits.ToString();
        
    }

    public void ReturnToMenu()
    {
        // The scene name has to match a scene in the build settings.
        SceneManager.LoadScene("MainMenu");
    }
}
