using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement; 
/// <summary>
/// Drives the title screen, the title-to-menu background animation and the switching between the
/// main menu, upgrade and mission select panels.
/// </summary>
public class MenuController : MonoBehaviour
{
    public enum Screen {TitleScreen, MainMenu, Options, MissionSelect, Upgrade}; //THe States of Menu
    private Screen State; //current State
    public Image BG; //background to work with
    [SerializeField]
    private GameObject MainMenu; //The Glow + Title
    [SerializeField]
    private GameObject MainButtons; //Main 5 buttons
    [SerializeField]
    private GameObject Upgrade; //upgrade screen container
    [SerializeField]
    private GameObject MissionSelect; //mission Selection
    /// <summary>
    /// Filled from Resources in Awake; ScreenSelect indexes it, so the folder must hold at least
    /// one sprite.
    /// </summary>
    private Sprite[] Menu;      //for TitleScreen Animation

    public Color Off = new Color(0.2f, 0.3f, 0.4f, 0.5f);          //colour when off
    private bool MenuTransition; //activate the Menu
    public float MenuDT; //Menu Delta Time
    private int Frame; //for animation

  
    void Awake()
    {
        Menu = Resources.LoadAll<Sprite>("UI/Background all"); //background
       
    }
    void Start()
    {
        ScreenSelect(Screen.TitleScreen);
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down every frame; PlayMenuTrans swaps a frame only once this reaches zero, so
        // each frame shows for 0.2 seconds.
        MenuDT -= Time.deltaTime;
        PlayMenuTrans();

        // Only checked on the title screen, so key presses never restart the transition once it
        // has begun.
        if (Input.anyKey&& State == Screen.TitleScreen)
        {
            ScreenSelect(Screen.MainMenu);
        }
    }

    /// <summary>
    /// Called by UI buttons with a string key; the key must match a case exactly or the call does
    /// nothing.
    /// </summary>
    public void RecieveInput(string Input) //To Determine what way to go
    {
        switch (Input)
        {
            case "Start":
                Upgrade.SetActive(false);
                MainMenu.SetActive(false);
                MainButtons.SetActive(false);
                MissionSelect.SetActive(true);
                break;
            case "Stats":
                Upgrade.SetActive(true);
                MainMenu.SetActive(false);
                MainButtons.SetActive(false);
                MissionSelect.SetActive(false);
                break;
            case "Options":
                break;
            case "Exit":
                Application.Quit();
                break;
            case "Main":
                Upgrade.SetActive(false);
                MainMenu.SetActive(true);
                MainButtons.SetActive(true);
                MissionSelect.SetActive(false);
                break;
            case "MainGame":
                    SceneManager.LoadScene("MainGame");
                Debug.Log("Change Level");
               break;
           default:
                break;
        }
    }


    /// <summary>
    /// Only TitleScreen and MainMenu are handled here; the other Screen values fall through with no
    /// effect.
    /// </summary>
    public void ScreenSelect(Screen NewScreen) //transition screen Selection
    {
        State = NewScreen;
        switch (NewScreen)
        {
            case Screen.TitleScreen: //Screen displayed first
                BG.sprite = Menu[0];
                break;
                case Screen.MainMenu: //go from title screen to main menu
                //animation
                MenuDT = 0.2f;
                MenuTransition = true;
                // Runs once right away, but MenuDT was just set to 0.2, so the first frame swap
                // waits for Update to count it down.
                PlayMenuTrans();
               
                

                break;
        }
    }

  /// <summary>
  /// Steps one sprite every 0.2 seconds while MenuTransition is set; with 10 sprites the animation
  /// takes about 2 seconds before the buttons appear.
  /// </summary>
  private void PlayMenuTrans() //play the animation for the transition. 
    {
        if (MenuDT <= 0 && MenuTransition)
        {
            MenuDT = 0.2f;
            BG.sprite = Menu[Frame];
            // On the last sprite the animation stops and the main buttons are shown; Frame is
            // never reset, so it does not replay.
            if (Frame == Menu.Length - 1)
            {
                MenuTransition = false;
                MainButtons.SetActive(true);
               
                
            }
            else
            {
               
                Frame += 1;
            }
        }
    }

}
