/*
 * Drives the MainMenu scene that each test's constructor loads. It presses keys, clicks named
 * buttons and reads the Text labels and Button.interactable to check the title transition, the
 * panel switching and the upgrade shop. The upgrade assertions trace bits moving in 50-bit steps
 * against stats shown as percentages. The save assertions read PlayerStat.dat in the test's own
 * DataDir and reload the menu with Host.Start to see what persists.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The title, the menus, the upgrade screen and the saved stats, through the host's MainMenu scene
/// and its buttons.
/// </summary>
public class MenuTests : GameTest
{
    public MenuTests()
    {
        Host.Start("MainMenu");
    }

    /// <summary>
    /// Upgrade buttons show the current stat as a percentage in their Text, and the bits readout
    /// reads "Bits: n".
    /// </summary>
    static string Label(string name) => Get<Text>(name).text;
    static bool Open(string name) => Get<Button>(name).interactable;

    /// <summary>
    /// Space starts the title transition, and 110 frames is long enough for the main buttons to
    /// appear.
    /// </summary>
    void ToMainButtons() => Run("space", "wait 110");

    [Fact]
    public void TitleTransitionPlaysOnceThenShowsMainButtons()
    {
        Run("wait 1");
        Assert.Equal("Background all_0", Get<Image>("Background").sprite.name);
        Run("space", "wait 50");
        Assert.Equal("Background all_3", Get<Image>("Background").sprite.name);
        Assert.Null(Find("MainButtons"));
        Run("wait 70");
        Assert.Equal("Background all_9", Get<Image>("Background").sprite.name);
        Assert.NotNull(Find("MainButtons"));

        // A later key press does not play the end of the transition over another panel.
        Run("click Stats", "space", "wait 30");
        Assert.Null(Find("MainButtons"));
        Assert.NotNull(Find("Upgrade"));
    }

    [Fact]
    public void MenuButtonsShowOnePanelEach()
    {
        ToMainButtons();
        Run("click Start");
        Assert.NotNull(Find("MissionSelect"));
        Assert.Null(Find("MainButtons"));
        Run("click Main", "click Stats");
        Assert.NotNull(Find("Upgrade"));
        Assert.Null(Find("MissionSelect"));
        Assert.Null(Find("MainButtons"));
        Run("click Main", "click Options");
        Assert.NotNull(Find("MainButtons"));
        Assert.Null(Find("Upgrade"));
        Assert.False(Engine.QuitRequested);
        Run("click Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MainGameButtonLoadsTheGameWithTheStatsCarriedOver()
    {
        // The instance is captured before MainGame loads so that the test can check that the same
        // stats object survives the scene change.
        PlayerStatusOBJ stats = PlayerStatusOBJ.Stats;
        ToMainButtons();
        Run("click Start");
        GameObject button = Find("MainGame");
        button.SendMessage("OnMouseEnter");
        Assert.Equal("MainGame_Hovered", button.GetComponent<SpriteRenderer>().sprite.name);
        button.SendMessage("OnMouseExit");
        Assert.Equal("MainGame_Standby", button.GetComponent<SpriteRenderer>().sprite.name);

        Run("click MainGame");
        Assert.Equal("MainGame_Clicked", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(Find("Player"));
        Run("wait 1");
        Assert.Same(stats, PlayerStatusOBJ.Stats);
        // After one frame only one PlayerStatus object remains, and it is the captured one.
        Assert.Single(Engine.Live(), o => o.name == "PlayerStatus");
        Assert.Same(stats.gameObject, Find("PlayerStatus"));
    }

    [Fact]
    public void BuyingMovesBitsAndOpensTheRefundOnlyAboveTheSavedValue()
    {
        ToMainButtons();
        Run("click Stats");
        Assert.Equal("100%", Label("MaxHealth+"));
        Assert.Equal("Bits: 500", Label("Bits"));
        Assert.False(Open("MaxHealth-"));

        // One MaxHealth step costs 50 bits and adds 10 percent. Refunding is open only while the
        // stat is above its saved value.
        Run("click MaxHealth+");
        Assert.Equal("110%", Label("MaxHealth+"));
        Assert.Equal("Bits: 450", Label("Bits"));
        Assert.True(Open("MaxHealth-"));
        Run("click MaxHealth-");
        Assert.Equal("100%", Label("MaxHealth+"));
        Assert.Equal("Bits: 500", Label("Bits"));
        Assert.False(Open("MaxHealth-"));

        // Lower is better: the minus button buys, the plus button refunds.
        Assert.False(Open("ECost+"));
        // ECost goes down when bought: one step costs the same 50 and shows 91%.
        Run("click ECost-");
        Assert.Equal("91%", Label("ECost-"));
        Assert.Equal("Bits: 450", Label("Bits"));
        Assert.True(Open("ECost+"));
    }

    [Fact]
    public void BuyingNeedsEnoughBits()
    {
        ToMainButtons();
        Run("click Stats");
        // Ten purchases at 50 spend all 500 bits. 259% matches 1.1 to the tenth power, about
        // 2.594, so each step compounds the last.
        for (int i = 0; i < 10; i++) Run("click MaxE+");
        Assert.Equal("Bits: 0", Label("Bits"));
        Assert.False(Open("MaxE+"));
        // With 0 bits every purchase button closes, including ECost-.
        Assert.False(Open("ECost-"));
        Run("click MaxE+");
        Assert.Equal("Bits: 0", Label("Bits"));
        Assert.Equal("259%", Label("MaxE+"));
    }

    [Fact]
    public void RespecCancelAndConfirm()
    {
        ToMainButtons();
        // Respec returns every unconfirmed purchase, so bits and labels are back to their starting
        // values and Respec itself closes.
        Run("click Stats", "click MaxHealth+", "click FireRate-", "click Respec");
        Assert.Equal("Bits: 500", Label("Bits"));
        Assert.Equal("100%", Label("MaxHealth+"));
        Assert.Equal("100%", Label("FireRate-"));
        Assert.False(Open("Respec"));

        Run("click MaxHealth+", "click Cancel");
        Assert.Equal("Bits: 500", Label("Bits"));
        Assert.Equal("100%", Label("MaxHealth+"));
        // Cancel discards the unconfirmed purchase, so the stored stats keep MaxHealth at 100.
        Assert.Equal(100f, PlayerStatusOBJ.Stats.SendStatCopy().MaxHealth);

        Run("click MaxHealth+", "click Confirm");
        Assert.Equal(110f, PlayerStatusOBJ.Stats.SendStatCopy().MaxHealth, 3);
        // Confirm writes the save file with the remaining 450 bits. The new value becomes the
        // saved one, so MaxHealth- closes again.
        Assert.Contains("\"Bits\":450", File.ReadAllText(Path.Combine(DataDir, "PlayerStat.dat")));
        Assert.False(Open("MaxHealth-"));
    }

    [Fact]
    public void DifficultyIsRaisedButNotLowered()
    {
        ToMainButtons();
        Run("click Start", "type Difficulty 3");
        Assert.Equal(3, PlayerStatusOBJ.Stats.GetDif());
        // A lower difficulty is ignored, so the value stays at 3.
        Run("type Difficulty 2");
        Assert.Equal(3, PlayerStatusOBJ.Stats.GetDif());

        // With no value, parsing throws a FormatException. It is logged as one error, and the menu
        // keeps working.
        Run("type Difficulty");
        Assert.Equal(1, Engine.Errors);
        Assert.Contains(Log, line => line.Contains("FormatException"));
        Run("click Main");
        Assert.NotNull(Find("MainButtons"));
    }

    [Fact]
    public void StatsAreSavedAndSurviveARestart()
    {
        string file = Path.Combine(DataDir, "PlayerStat.dat");
        // The save file already holds the defaults before any click, so it is written while the
        // menu starts.
        Assert.Contains("\"MaxHealth\":100", File.ReadAllText(file));

        ToMainButtons();
        Run("click Stats", "click MaxHealth+", "click Confirm");
        Host.Start("MainMenu");
        Assert.Equal(110f, PlayerStatusOBJ.Stats.SendStatCopy().MaxHealth, 3);
        Assert.Equal(450, PlayerStatusOBJ.Stats.SendStatCopy().Bits);

        // After ClearSave, the reloaded menu goes back to the defaults of 100 MaxHealth and 500
        // bits.
        PlayerStatusOBJ.Stats.ClearSave();
        Host.Start("MainMenu");
        Assert.Equal(100f, PlayerStatusOBJ.Stats.SendStatCopy().MaxHealth);
        Assert.Equal(500, PlayerStatusOBJ.Stats.SendStatCopy().Bits);
        Run("space", "wait 110", "click Stats");
        Assert.Equal("Bits: 500", Label("Bits"));
    }
}
