/*
 * Exercises the hero in the MainGame scene by feeding Host command lines such as "wait 20",
 * "MoveAxis=1 20" or "click Confirm". It then asserts on the transform, the sprite names, the bars
 * and the fields each test reads. StartGame can first pass through the MainMenu upgrade screen, so
 * that the confirmed stats are in force when MainGame loads. The helpers read components by object
 * name, and they read private fields such as CurHealth through GameTest.Field's reflection.
 * Instantiated copies are found by their "(Clone)" suffix among Engine.Live().
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The hero, its hazards, pause and game over, through the host's MainGame scene and typed input.
/// </summary>
public class HeroTests : GameTest
{
    GameObject player;

    /// <summary>
    /// With menu clicks, it skips the title (space, then 110 frames), opens Stats, applies the
    /// clicks and confirms, so the upgrades are saved before MainGame starts. With no clicks, the
    /// game starts on the defaults of the test's empty save folder.
    /// </summary>
    void StartGame(params string[] menuClicks)
    {
        if (menuClicks.Length > 0)
        {
            Host.Start("MainMenu");
            Run("space", "wait 110", "click Stats");
            Run(menuClicks);
            Run("click Confirm");
        }
        Host.Start("MainGame");
        player = Find("Player");
    }

    /// <summary>
    /// The default y of 20.5 is the height where the first test expects the hero to settle after
    /// landing, so a hero placed here stands on the ground.
    /// </summary>
    void PlaceHero(float x, float y = 20.5f) => player.transform.position = new Vector3(x, y, 0);
    /// <summary>
    /// Tests match prefixes such as "Stream_Run_B" because the frame index at the end of the name
    /// depends on timing.
    /// </summary>
    string Sprite => player.GetComponent<SpriteRenderer>().sprite.name;
    bool Controlled => player.GetComponent<InputHandler>().IsControlled;
    Vector2 Velocity => player.GetComponent<Rigidbody2D>().velocity;
    float Fill(string bar) => Get<Image>(bar).fillAmount;
    float Health => Field<float>(player.GetComponent<PlayerHealth>(), "CurHealth");
    /// <summary>
    /// Only instantiated copies carry the "(Clone)" suffix, so a prefab of the same name is not
    /// counted.
    /// </summary>
    static GameObject[] Clones(string name) => Engine.Live().Where(o => o.name == name + "(Clone)").ToArray();

    [Fact]
    public void IntroThenWalkTurnAndJumpFromTheGroundOnly()
    {
        StartGame();
        // After one frame the intro still holds control; by frame 21 it must be released.
        Run("wait 1");
        Assert.False(Controlled);
        Run("wait 20");
        Assert.True(Controlled);
        Assert.StartsWith("Stream_Idle_B", Sprite);

        // Twenty frames at full axis are expected to move the hero about 2 units, compared to one
        // decimal place.
        Run("MoveAxis=1 20");
        Assert.Equal(2f, player.transform.position.x, 1);
        Assert.StartsWith("Stream_Run_B", Sprite);
        Run("MoveAxis=-1 2");
        Assert.Equal(-1f, player.transform.localScale.x);

        Run("up", "wait 8");
        Assert.True(player.transform.position.y > 21f);
        Assert.StartsWith("Stream_Jump", Sprite);
        // A second "up" while airborne must not start another jump, so the upward speed stays
        // below 5.
        Run("wait 10", "up");
        Assert.True(Velocity.y < 5f);
        Run("wait 60");
        Assert.Equal(20.5f, player.transform.position.y, 1);
    }

    [Fact]
    public void TouchingAWallInTheAirLatchesAndUpPushesOff()
    {
        StartGame();
        Run("wait 20");
        // Placing the hero at x 21.5 puts it against a wall. It then jumps into the wall while
        // still holding right.
        PlaceHero(21.5f);
        Run("MoveAxis=1 up 1", "MoveAxis=1 20");
        // While latched, the hero faces away from the wall (scale -1) and slides less than 0.2 in
        // ten frames.
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.StartsWith("Stream_WallGrab_B", Sprite);
        float y = player.transform.position.y;
        Assert.True(y > 20.6f);
        Run("wait 10");
        Assert.True(y - player.transform.position.y < 0.2f);

        float x = player.transform.position.x;
        // Pushing off moves the hero away from the wall (x falls) and up.
        Run("up", "wait 2");
        Assert.True(player.transform.position.x < x);
        Assert.True(player.transform.position.y > y);
    }

    [Fact]
    public void ShootingSpendsEnergyThatRegainsUpToAnUpgradedCapacity()
    {
        StartGame("click MaxE+");
        PlayerController controller = player.GetComponent<PlayerController>();
        Run("wait 20");
        // One MaxE+ step gives a 110 cap, and a shot then costs 10 (110 to 100). The bar still
        // reads full at 100.
        Assert.Equal(110f, controller.CurE, 0);

        Run("Aim=1 1");
        GameObject bullet = Assert.Single(Clones("BulletB"));
        Assert.Equal(100f, controller.CurE, 0);
        Assert.Equal(1f, Fill("Energy"));
        Assert.True(player.GetComponent<AnimationController>().WeaponOut);
        // After 100 idle frames energy is back at the 110 cap and the weapon is put away.
        Run("wait 100");
        Assert.Equal(110f, controller.CurE, 0);
        Assert.False(player.GetComponent<AnimationController>().WeaponOut);
    }

    [Fact]
    public void ShotsFollowTheFireRateAndNeedEnergy()
    {
        StartGame();
        // Thirty frames of left aim turn the hero left and fire exactly two shots. Two shots at 10
        // from 100 would leave 80, so the expected 83 includes energy regained during those
        // frames.
        Run("wait 20", "Aim=-1 30");
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(2, Clones("BulletB").Length);
        Assert.Equal(83f, player.GetComponent<PlayerController>().CurE, 0);

        player.GetComponent<PlayerController>().CurE = 0f;
        // The earlier bullets expire within 60 frames, so an empty clone list after zero energy
        // means the new shot was refused.
        Run("wait 60", "Aim=1 1");
        Assert.Empty(Clones("BulletB"));
    }

    [Fact]
    public void BulletsFlyLevelAndRemoveThemselvesAfterTravelTime()
    {
        StartGame();
        // The shot is fired mid-jump so that a level flight can be told apart from one that
        // follows gravity.
        Run("wait 20", "up", "wait 10", "Aim=1 1");
        GameObject bullet = Assert.Single(Clones("BulletB"));
        Vector3 start = bullet.transform.position;
        Assert.True(start.y > 21f);
        Run("wait 20");
        Assert.Equal(start.y, bullet.transform.position.y, 3);
        Assert.True(bullet.transform.position.x > start.x + 5f);
        Run("wait 40");
        Assert.Empty(Clones("BulletB"));
    }

    [Fact]
    public void ColourModeSwitchesAtThirtyPercentAndDrainsBackToBlue()
    {
        StartGame();
        StatusController status = player.GetComponent<StatusController>();
        // Holding q for 15 frames passes the switch point. Green mode replays the intro without
        // control and sets a 0.25 fire delay.
        Run("wait 20", "q 15", "wait 3");
        Assert.Equal("G", status.ColourMode);
        Assert.False(Controlled);
        Assert.StartsWith("Stream_Intro_G", Sprite);
        Assert.Equal(0.25f, player.GetComponent<PlayerController>().FireDT, 1);
        Run("wait 30", "Aim=1 1");
        Assert.Single(Clones("BulletG"));
        Assert.True(Fill("Vacine") < 0.9f);

        // After 240 frames the gauge has drained to 0 and the mode falls back to blue. A single q
        // press afterwards no longer switches it.
        Run("wait 240");
        Assert.Equal("B", status.ColourMode);
        Assert.Equal(0f, Fill("Vacine"), 1);
        Run("wait 20", "q", "wait 3");
        Assert.Equal("B", status.ColourMode);

        // e leads to red mode, whose shots are BulletR clones.
        Run("e", "wait 60");
        Assert.Equal("R", status.ColourMode);
        Run("Aim=1 1");
        Assert.Single(Clones("BulletR"));
    }

    [Fact]
    public void SpikeLaunchesAndHurtsTheHeroWhoFlashesRed()
    {
        StartGame();
        // Walking right for 35 frames reaches the spike. It takes 10 of 100 health (bar 0.9),
        // zeroes the sprite's green channel and throws the hero above 21.5.
        Run("wait 20", "MoveAxis=1 35");
        Assert.Equal(90f, Health);
        Assert.Equal(0.9f, Fill("Health"), 3);
        Assert.Equal(0f, player.GetComponent<SpriteRenderer>().color.g);
        Assert.True(player.transform.position.y > 21.5f);
        Run("wait 20");
        Assert.Equal(1f, player.GetComponent<SpriteRenderer>().color.g);
    }

    [Fact]
    public void FluidsFollowTheColourTable()
    {
        StartGame();
        StatusController status = player.GetComponent<StatusController>();
        Run("wait 20");
        // In blue mode the fluid at x 14 takes the hero from 100 to 50 health and pushes it upward
        // faster than 10.
        PlaceHero(14f, 21.5f);
        Run("wait 15");
        Assert.Equal(50f, Health);
        Assert.True(Velocity.y > 10f);

        PlaceHero(17f);
        Run("wait 150", "q", "wait 100");
        Assert.Equal("G", status.ColourMode);
        float gauge = Fill("Vacine");
        // In green mode the fluid at x 19 costs 20 more (50 to 30). It raises the gauge by 0.1 to
        // 0.2 and gives no lift.
        PlaceHero(19f, 21.5f);
        Run("wait 15");
        Assert.Equal(30f, Health);
        Assert.InRange(Fill("Vacine"), gauge + 0.1f, gauge + 0.2f);
        Assert.Equal(0f, Velocity.y);
    }

    [Fact]
    public void DeathShowsGameOverAndReturnsToTheMenu()
    {
        StartGame();
        Run("wait 20");
        // 100 damage equals the default maximum, so the hero dies, its body stops simulating and
        // the bits readout shows "0".
        player.SendMessage("ApplyDamage", 100f);
        Assert.False(player.GetComponent<Rigidbody2D>().simulated);
        Assert.False(Controlled);
        Assert.Equal("0", Get<Text>("Bits").text);
        Run("click ReturnToMenu");
        Assert.NotNull(Find("Menu"));
        Assert.Null(Find("Player"));
    }

    [Fact]
    public void MaxHealthUpgradeGivesMoreHealth()
    {
        StartGame("click MaxHealth+");
        Assert.Equal(110f, Health, 1);
        // With the 110 maximum, the same 100 damage leaves the hero alive and no GameOver object
        // appears.
        player.SendMessage("ApplyDamage", 100f);
        Assert.True(player.GetComponent<Rigidbody2D>().simulated);
        Assert.Null(Find("GameOver"));
    }

    [Fact]
    public void FluidBodySpritesStepEveryAnimRate()
    {
        StartGame();
        SpriteRenderer body = Find("FluidB").transform.Find("Body").GetComponent<SpriteRenderer>();
        // Each 11-frame wait moves the body one frame. The test expects two body sprites,
        // alternating 0, 1, 0.
        Run("wait 11");
        Assert.Equal("FluidB_Body_0", body.sprite.name);
        Run("wait 11");
        Assert.Equal("FluidB_Body_1", body.sprite.name);
        Run("wait 11");
        Assert.Equal("FluidB_Body_0", body.sprite.name);
    }

    [Fact]
    public void EscapePausesTimeAndEitherWayResumes()
    {
        StartGame();
        // While paused, timeScale is 0, so ten frames of input leave x at 0.
        Run("wait 20", "escape");
        Assert.NotNull(Find("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Controlled);
        Run("MoveAxis=1 10");
        Assert.Equal(0f, player.transform.position.x, 3);

        Run("escape");
        Assert.Null(Find("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        Run("MoveAxis=1 10");
        Assert.True(player.transform.position.x > 0.5f);

        // Clicking Pause resumes just as a second escape does, and control returns.
        Run("escape", "click Pause");
        Assert.Null(Find("PauseMenu"));
        Assert.True(Controlled);
        Run("MoveAxis=-1 10");
        Assert.True(player.transform.position.x < 0.5f);
        Run("escape", "escape");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuQuitsOrLoadsTheMenu()
    {
        StartGame();
        // Leaving for the main menu from the pause menu must restore timeScale to 1.
        Run("wait 20", "escape", "click MainMenu");
        Assert.NotNull(Find("Menu"));
        Assert.Equal(1f, Time.timeScale);
        StartGame();
        Run("wait 20", "escape", "click Quit");
        Assert.True(Engine.QuitRequested);
    }
}
