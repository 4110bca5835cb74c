/*
 * Covers the moving platform, the saw, the generated level grid, Horizontal_Tile's choice of
 * prefabs and the EarlierPlayer scene's characters and previews. HostScene builds a throwaway
 * scene: it resets the engine, registers a builder delegate under a scene name and loads that
 * name, so a test can assemble only the objects it needs. Tests that depend on random layout seed
 * Random.InitState first, so that the generated level and the chosen tiles repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform and saw, the level, the earlier player and the sprite previews, the last two
/// through the host's scene EarlierPlayer.
/// </summary>
public class WorldTests : GameTest
{
    /// <summary>
    /// The builder runs when the scene loads, after Engine.Reset, so objects it creates are the
    /// only ones in the scene.
    /// </summary>
    static void HostScene(string scene, System.Action build)
    {
        Engine.Reset();
        Engine.Scenes[scene] = build;
        Engine.LoadScene(scene);
    }

    /// <summary>
    /// Gives null when no sprite is assigned, so the preview loop can skip frames without a sprite.
    /// </summary>
    static string SpriteOf(GameObject go) => go.GetComponent<SpriteRenderer>().sprite?.name;

    [Fact]
    public void PlatformTurnsEveryLoopTimeAndCarriesTheHero()
    {
        Host.Start("MainGame");
        GameObject platform = Find("Platform"), player = Find("Player");
        Run("wait 20");
        // After 20 frames the platform moves left at 2.
        Assert.Equal(-2f, platform.GetComponent<Rigidbody2D>().velocity.x);
        // The hero is set 0.8 above the platform and must be carried along: more than 0.8 left in
        // 30 frames, level with the platform in x, at y 21.75.
        player.transform.position = platform.transform.position + new Vector3(0, 0.8f, 0);
        float start = player.transform.position.x;
        Run("wait 30");
        Assert.True(player.transform.position.x < start - 0.8f);
        Assert.Equal(platform.transform.position.x, player.transform.position.x, 0);
        Assert.Equal(21.75f, player.transform.position.y, 1);
        Run("wait 60");
        Assert.Equal(2f, platform.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void SawSpinsAndTurnsEveryLoopTime()
    {
        Host.Start("MainGame");
        Rigidbody2D saw = Get<Rigidbody2D>("Saw");
        Run("wait 10");
        // Ten frames turn the saw to 50 degrees while it moves right at 2. By frame 110 it has
        // reversed.
        Assert.Equal(50f, saw.rotation);
        Assert.Equal(2f, saw.velocity.x);
        Assert.True(saw.transform.position.x > 0.2f);
        Run("wait 100");
        Assert.Equal(-2f, saw.velocity.x);
    }

    [Fact]
    public void LevelPlacesAPrefabOfEachRoomsTypeAtItsGridPosition()
    {
        // Seed 7 fixes the layout, so the assertions on types[1] and on the path length can hold.
        Random.InitState(7);
        Host.Start("MainGame");
        Run("wait 1");
        MasterGridBuilder grid = Get<MasterGridBuilder>("Level");
        int[] types = Field<int[]>(grid, "RoomTypes");
        HashSet<int> path = Field<Dictionary<int, int>>(grid, "Pathing").Values.ToHashSet();
        Assert.Equal(1, types[1]);
        Assert.True(path.Count > 6);
        GameObject[] rooms = Engine.Live().Where(o => o.name.StartsWith("Type")).ToArray();
        Assert.Equal(36, rooms.Length);
        // Rooms are numbered 1 to 36 on a 6 by 6 grid spaced 61.44 apart, with rows going down.
        // For example, room 8 sits at column 1, row 1, at (61.44, -61.44). Only rooms on the path
        // have a non-zero type, and positions must match exactly.
        for (int i = 1; i < 37; i++)
        {
            Assert.Equal(path.Contains(i), types[i] != 0);
            var at = new Vector2((i - 1) % 6 * 61.44f, (i - 1) / 6 * -61.44f);
            Assert.Single(rooms, r => r.name.StartsWith("Type" + types[i]) && ((Vector2)r.transform.position - at).x == 0 && ((Vector2)r.transform.position - at).y == 0);
        }
    }

    [Fact]
    public void HorizontalTilePlacesThePrefabOfTheMatchingSetAndReturnsItsExit()
    {
        Random.InitState(3);
        HostScene("Tiles", () =>
        {
            Horizontal_Tile tiles = Scenes.New("Tiles").AddComponent<Horizontal_Tile>();
            // Each set name pairs an entry side with an exit, and each set has variants a and b
            // marked as prefabs.
            foreach (string set in new[] { "1_1", "1_0", "1_3", "0_2", "2_2", "3_2" })
            {
                GameObject[] prefabs = { Scenes.New("Tile" + set + "a"), Scenes.New("Tile" + set + "b") };
                foreach (GameObject prefab in prefabs) Engine.MarkPrefab(prefab);
                Scenes.Set(tiles, "Tile" + set, prefabs);
            }
        });
        Horizontal_Tile tile = Get<Horizontal_Tile>("Tiles");
        var exits = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            // Entry 1 must place a "Tile1_<exit>" copy at x = i, and entry 2 a "Tile<exit>_2". The
            // sets offer exits {1, 0, 3} for entry 1 and {0, 2, 3} for entry 2, so over 20 calls
            // each the union must be 0 to 3, with variant b used at least once.
            int exit = Assert.Single(tile.Startup(1, new Vector2(i, 0), SubTile.Direction.Right));
            exits.Add(exit);
            Assert.Single(Engine.Live(), o => o.name.StartsWith("Tile1_" + exit) && o.transform.position.x == i);
            exit = Assert.Single(tile.Startup(2, new Vector2(i, 5), SubTile.Direction.Left));
            exits.Add(exit);
            Assert.Single(Engine.Live(), o => o.name.StartsWith("Tile" + exit + "_2") && o.transform.position.x == i);
        }
        Assert.Equal(new[] { 0, 1, 2, 3 }, exits.OrderBy(e => e));
        Assert.Contains(Engine.Live(), o => o.name.EndsWith("b(Clone)"));
    }

    [Fact]
    public void EarlierPlayerIntroWalkShootAndGreenPowerUp()
    {
        Host.Start("EarlierPlayer");
        GameObject player = Find("Player");
        PlayerInput input = player.GetComponent<PlayerInput>();
        // At frame 8 the intro still holds control on its first blue frame. By frame 28 control is
        // back.
        Run("wait 8");
        Assert.False(input.IsControlled);
        Assert.Equal("P_Intro_B_0", SpriteOf(player));
        Run("wait 20");
        Assert.True(input.IsControlled);

        Run("MoveAxis=1 10");
        Assert.Equal(1f, player.transform.position.x, 1);
        Assert.StartsWith("P_Run_B", SpriteOf(player));
        // In this scene space fires, and the gun shows in the sprite name.
        Run("space 20");
        Assert.Single(Engine.Live(), o => o.name == "BulletB(Clone)");
        Assert.Contains("Gun", SpriteOf(player));
        Run("up", "wait 5");
        Assert.True(player.transform.position.y > 0.8f);

        Run("wait 60");
        // The hero walks right two frames at a time, for at most 30 steps, until the Green pickup
        // is gone.
        for (int i = 0; i < 30 && Find("Green") != null; i++) Run("MoveAxis=1 2");
        Assert.Null(Find("Green"));
        Run("wait 2");
        // The pickup switches to green with a 0.25 cooldown and replays the intro without control.
        // Control returns within 30 frames, then green shots fire.
        Assert.Equal("G", player.GetComponent<PlayerManager>().Colour);
        Assert.Equal(0.25f, player.GetComponent<PlayerManager>().FireCD);
        Assert.False(input.IsControlled);
        Run("wait 30", "space 8");
        Assert.True(input.IsControlled);
        Assert.Contains("_G_L_", SpriteOf(player));
        Assert.Single(Engine.Live(), o => o.name == "BulletG(Clone)");
    }

    [Fact]
    public void PreviewsLoopTheirSpritesAndPlayerAnimatorShowsEveryIntroFrameThenIdleWithControlBack()
    {
        Host.Start("EarlierPlayer");
        GameObject tester = Find("Tester"), preview = Find("Preview");
        Assert.Equal(new[] { "P_Intro_G_0", "P_Intro_G_1" }, preview.GetComponent<SpriteData>().Intro.Select(s => s.name));
        // The preview's WeaponIdle is replaced with the green gun idle sprites, which the second
        // loop expects to see.
        preview.GetComponent<SpriteData>().WeaponIdle = Resources.LoadAll<Sprite>("Player/P_GunIdle_G");
        var testerShown = new List<string>();
        var previewShown = new List<string>();
        for (int i = 0; i < 80; i++)
        {
            Run("wait 1");
            foreach ((GameObject go, List<string> shown) in new[] { (tester, testerShown), (preview, previewShown) })
            {
                string name = SpriteOf(go);
                // Only changes are recorded, so a sprite held for several frames appears once.
                if (name != null && (shown.Count == 0 || shown[^1] != name)) shown.Add(name);
            }
        }
        Assert.Equal(new[] { "Stream_Run_B_0", "Stream_Run_B_1", "Stream_Run_B_0", "Stream_Run_B_1", "Stream_Run_B_0", "Stream_Run_B_1" }, testerShown.Take(6));
        // The preview plays its two intro frames once and then loops idle. The tester loops its
        // run frames from the start.
        Assert.Equal(new[] { "P_Intro_G_0", "P_Intro_G_1", "P_Idle_G_0", "P_Idle_G_1", "P_Idle_G_0", "P_Idle_G_1" }, previewShown);
        Assert.True(preview.GetComponent<PlayerInput>().IsControlled);

        preview.GetComponent<PlayerAnimator>().WeaponOut = true;
        var gunShown = new HashSet<string>();
        for (int i = 0; i < 60; i++)
        {
            Run("wait 1");
            gunShown.Add(SpriteOf(preview));
        }
        // With the weapon out, both gun idle frames must appear, and no error may have been logged
        // during either loop.
        Assert.Equal(new[] { "P_GunIdle_G_0", "P_GunIdle_G_1" }, gunShown.Where(n => n.StartsWith("P_GunIdle")).Order());
        Assert.Equal(0, Engine.Errors);
    }
}
