/*
 * Pause panel that registers itself as the static P_Menu, shows or hides its own GameObject, and
 * routes named button presses to the player, a scene load or quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseScript : MonoBehaviour
{
    public static PauseScript P_Menu;


    void Awake()
    {
        P_Menu = this;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Paused(bool In)
    {
        Debug.Log("Recieved");
        gameObject.SetActive(In);
    }

    public void RecieveInput(string Button)
    {

            // Time scale is set back to normal before any button is handled, so every route out of
            // the pause screen leaves the game running at normal speed.
            Time.timeScale = 1f;

        
        switch (Button)
        {
            case "Pause":
                GameObject.FindGameObjectWithTag("Player").SendMessage("Pause");
                break;
            case "Options":

                break;
            case "Quit":
                Application.Quit();
                break;
            case "MainMenu":
                SceneManager.LoadScene("MainMenu");
                break;
        }
    }


}
