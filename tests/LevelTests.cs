/*
 * Plays through levels and the tutorial the way the game enters them, checking the level turn,
 * cube and key pickups with their flying icons, the door rules, the diamond that saves progress,
 * and deaths with respawn or the failed panel. StageTest supplies the shared setup: Enter loads
 * Menu, sets PHealth and then loads the scene, and the static properties look up the player, the
 * GameManager and Rotate_Level's PlatformDirection by object name each time they are read.
 * LevelTests moves the player with scripted steps to fixed x positions on the x axis, where the
 * test level's pickups, door and diamond lie.
 */
using Invector.vCharacterController;
using UnityEngine;
using Xunit;

/// <summary>A level or the tutorial, entered from the menu as the game does.</summary>
public abstract class StageTest : GameTest
{
    /// <summary>
    /// PHealth is set after Menu has loaded and before the stage loads, so the stage starts with
    /// exactly this count, 10 unless a test passes fewer.
    /// </summary>
    protected static void Enter(string scene, int lives = 10)
    {
        Load("Menu");
        PlayerPrefs.SetInt("PHealth", lives);
        Load(scene);
    }

    /// <summary>
    /// True if the effects AudioSource's played list holds a clip with exactly this name.
    /// </summary>
    protected static bool Played(string clip)
    {
        return Get<AudioSource>("SoundManager").played.Exists(c => c.name == clip);
    }

    protected static vThirdPersonController Player => Get<vThirdPersonController>("PlayerCharacter");

    protected static GameManager Gm => Get<GameManager>("GameManager");

    /// <summary>
    /// Read afresh on every access, so it shows the current state, including Rotating while a turn
    /// is in progress.
    /// </summary>
    protected static string Facing => Get<RotateLevel>("Rotate_Level").PlatformDirection;

    /// <summary>
    /// Passes when the points are less than 0.01 apart; on failure the message prints both vectors.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }
}

public class LevelTests : StageTest
{
    /// <summary>
    /// Cube i is reached by moving to x = 3 + 2i, so eight cubes are visited at x 3, 5, ..., 17,
    /// and the key is at x 19.
    /// </summary>
    static void Collect(int cubes, bool key)
    {
        for (int i = 0; i < cubes; i++)
        {
            Play("move " + (3 + 2 * i) + " 0 0");
        }
        if (key)
        {
            Play("move 19 0 0");
        }
    }

    [Theory]
    [InlineData(false, 4, -3)]
    [InlineData(true, 0, -7)]
    public void LeftButtonTurnsLevelAroundPlayerOrInteriorOrigin(bool interior, float x, float z)
    {
        Enter("Level1");
        Get<RotateLevel>("Rotate_Level").Interior = interior;
        // Cube3 sits at x 7. Turning left around the player at x 4 swings its offset (3, 0, 0) to
        // (0, 0, -3), placing it at (4, 0.5, -3); with Interior set the turn is around the origin
        // and (7, 0, 0) goes to (0, 0, -7). The player stays at x 4 either way.
        Play("move 4 0 0", "tap BTN_Left", "wait 1");
        Assert.Equal("Right", Facing);
        Near(new Vector3(4, 0, 0), Player.transform.position);
        Near(new Vector3(x, 0.5f, z), GameObject.Find("Cube3").transform.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TurnFreezesOnlyAirbornePlayer(bool airborne)
    {
        Enter("Level1");
        // During a turn, an airborne player must become kinematic and AllTriggers must not be
        // findable, while a grounded player keeps both; after the turn both are restored.
        Player.isInAirborne = airborne;
        Play("key Z", "wait 0.1");
        Assert.Equal(airborne, Get<Rigidbody>("PlayerCharacter").isKinematic);
        Assert.Equal(airborne, GameObject.Find("AllTriggers") == null);
        Play("wait 1");
        Assert.False(Get<Rigidbody>("PlayerCharacter").isKinematic);
        Assert.NotNull(GameObject.Find("AllTriggers"));
    }

    [Theory]
    [InlineData("Z", "Right", "Back", "Left", 0f)]
    [InlineData("R", "Left", "Back", "Right", 0f)]
    [InlineData("Z", "Right", "Back", "Left", -0.01f)]
    public void FourTurnsOneWayComeBackToFront(string key, string first, string second, string third, float startYaw)
    {
        Enter("Level1");
        // Four presses of one key must pass through the three other sides and back to Front,
        // reading Rotating mid-turn each time; the last row starts at a yaw of -0.01 to check that
        // a slightly negative start gives the same sides.
        GameObject.Find("Platform").transform.rotation = Quaternion.Euler(0, startYaw, 0);
        foreach (string side in new[] { first, second, third, "Front" })
        {
            Play("key " + key, "wait 0.1");
            Assert.Equal("Rotating", Facing);
            Play("wait 1");
            Assert.Equal(side, Facing);
        }
    }

    [Fact]
    public void SecondTurnDuringTurnIsIgnored()
    {
        Enter("Level1");
        Transform platform = GameObject.Find("Platform").transform;
        // Z starts a turn, and R plus BTN_Right pressed 0.3 into it must be ignored, so the yaw
        // keeps increasing and the turn ends at Right.
        Play("key Z", "wait 0.3", "key R", "tap BTN_Right");
        float yaw = platform.eulerAngles.y;
        // A second turn would take over the pivot and pull the level back the other way.
        Play("wait 0.1");
        Assert.True(platform.eulerAngles.y > yaw);
        Play("wait 1");
        Assert.Equal("Right", Facing);
    }

    [Fact]
    public void CubeAndKeyCountAndTheirIconsFlyToCounters()
    {
        Enter("Level1");
        Vector2 start = Get<Camera>("Main Camera").WorldToScreenPoint(new Vector3(3, 0.5f, 0));
        Vector2 counter = Gm.CubetargetPosition.position;
        Play("move 3 0 0");
        Assert.Equal(1, Gm.CubesCounter);
        Assert.Null(GameObject.Find("Cube1"));
        Assert.True(Played("CollectCube"));
        Transform icon = GameObject.Find("CubeIcon(Clone)").transform;
        // One step after the pickup at x 3, the icon must lie between the cube's screen point and
        // the counter, at least 1 from each end, which shows it is in flight.
        Assert.InRange(Vector2.Distance(icon.position, counter), 1f, Vector2.Distance(start, counter) - 1f);
        Play("move 19 0 0");
        Assert.True(Gm.KeyCollected);
        Assert.Null(GameObject.Find("Key"));
        // Both the cube and key icons must be gone within one more second.
        Play("wait 1");
        Assert.Null(GameObject.Find("CubeIcon(Clone)"));
        Assert.Null(GameObject.Find("KeyIcon(Clone)"));
    }

    [Fact]
    public void DoorOpensWithEightCubesAndKey()
    {
        Enter("Level1");
        // Eight cubes plus the key open the door at x 22, which must enter its DoorOpen state and
        // play LevelUp.
        Collect(8, true);
        Play("move 22 0 0");
        Assert.True(Get<DoorState>("Door").IsDoorOpen);
        Assert.Equal("DoorOpen", Get<Animator>("Door").currentState);
        Assert.True(Played("LevelUp"));
    }

    [Theory]
    [InlineData(false, 7, true, null)]
    [InlineData(false, 8, false, null)]
    [InlineData(true, 0, false, "OpenDoor")]
    public void DoorNeedsCubesAndKeyUnlessInterior(bool interior, int cubes, bool key, string sound)
    {
        // With 7 cubes and the key, or 8 cubes and no key, the door stays shut and silent; an
        // interior door opens with nothing collected and plays OpenDoor. sound doubles as the open
        // flag, and for the shut rows Played checks that LevelUp did not play.
        Enter("Level1");
        Get<OpenDoor>("DoorTrigger").Interior = interior;
        Collect(cubes, key);
        Play("move 22 0 0");
        Assert.Equal(sound != null, Get<DoorState>("Door").IsDoorOpen);
        Assert.Equal(sound != null, Played(sound ?? "LevelUp"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FrontDoorOpensFacingRightOnlyWithThatFlag(bool openOnRight)
    {
        // With everything collected, the door reached after a Z turn, which leaves the level
        // facing Right, opens only when OpenOnRight is set.
        Enter("Level1");
        Get<OpenDoor>("DoorTrigger").OpenOnRight = openOnRight;
        Collect(8, true);
        // The turn is around the player at x 19, so the door comes to (19, 1, -3).
        Play("key Z", "wait 1", "move 19 0 -3");
        Assert.Equal(openOnRight, Get<DoorState>("Door").IsDoorOpen);
    }

    [Fact]
    public void DiamondSavesProgressAndLoadsNextLevel()
    {
        Enter("Level1");
        // The diamond at x 25 must fade the music to 0.4 or less within 0.5, then by 1.1 load
        // LevelLoad with 2 stored as both the next level and the highest unlocked, and LevelLoad
        // must go on to Level2.
        Play("move 25 0 0", "wait 0.5");
        Assert.InRange(Get<AudioSource>("Background Music").volume, 0f, 0.4f);
        Play("wait 0.6");
        Assert.Equal("LevelLoad", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelToLoad"));
        Assert.Equal(2, PlayerPrefs.GetInt("MaxUnlockedLvl"));
        Play("wait 1");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void FinishingEarlierLevelKeepsHigherUnlock()
    {
        Enter("Level1");
        // MaxUnlockedLvl is only raised: a stored 3 stays 3 while LevelToLoad still becomes 2.
        PlayerPrefs.SetInt("MaxUnlockedLvl", 3);
        Play("move 25 0 0", "wait 1.1");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelToLoad"));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxUnlockedLvl"));
    }

    [Fact]
    public void HardLandingCostsLifeThenRespawns()
    {
        Enter("Level1");
        // A landing at -19 kills the player: controller and renderer off, body kinematic, the
        // death effect parented to the player and PlayerDeath played. After 1.1 one life is taken
        // (10 to 9), and after another 1 the player is active again at the origin.
        Play("move 2 0 0", "land -19");
        Assert.True(Gm.PlayerIsDead);
        Assert.False(Player.enabled);
        Assert.True(Get<Rigidbody>("PlayerCharacter").isKinematic);
        Assert.False(Get<Renderer>("PlayerCharacter").enabled);
        Assert.Equal(Player.transform, GameObject.Find("DeathFx(Clone)").transform.parent);
        Assert.True(Played("PlayerDeath"));
        Play("wait 1.1");
        Assert.Equal(9, PlayerPrefs.GetInt("PHealth"));
        Play("wait 1");
        Assert.False(Gm.PlayerIsDead);
        Assert.True(Player.enabled && Get<Renderer>("PlayerCharacter").enabled);
        Assert.False(Get<Rigidbody>("PlayerCharacter").isKinematic);
        Near(Vector3.zero, Player.transform.position);
    }

    [Theory]
    [InlineData(-18f, true, false, false)]
    [InlineData(-30f, true, true, false)]
    [InlineData(-23.5f, false, false, true)]
    [InlineData(-23f, false, false, false)]
    public void FallSpeedGroundAndSafeZoneDecideDeath(float speed, bool grounded, bool safe, bool dies)
    {
        Enter("Level1");
        // Rows: -18 while grounded survives; -30 while grounded survives only inside a SafeZone;
        // -23.5 while not grounded dies; -23 while not grounded survives.
        if (safe)
        {
            // The safe zone is a trigger around the player's start and gets 0.1 to register before
            // the fall speed is set.
            Scenes.Trigger("Safe", new Vector3(0, 1, 0), new Vector3(3, 3, 3), null).tag = "SafeZone";
            Play("wait 0.1");
        }
        Player.verticalVelocity = speed;
        Player.isGrounded = grounded;
        EngineHost.Step();
        Assert.Equal(dies, Gm.PlayerIsDead);
    }

    [Fact]
    public void DeathOnLastLifeShowsFailedPanel()
    {
        // With one life, death drops HealthCounter to 0 and shows FailedPanel instead of
        // respawning, leaving the player hidden.
        Enter("Level1", 1);
        Play("land -19", "wait 2.5");
        Assert.Equal(0, Gm.HealthCounter);
        Assert.NotNull(GameObject.Find("FailedPanel"));
        Assert.False(Get<Renderer>("PlayerCharacter").enabled);
    }

    [Fact]
    public void TutorialDeathRespawnsWithoutCostingLastLife()
    {
        // In the tutorial a landing at -23 still kills, yet the single life is kept, no failed
        // panel appears and the player respawns at the origin.
        Enter("Tutorial", 1);
        Play("move 2 0 0", "land -23");
        Assert.True(Gm.PlayerIsDead);
        Play("wait 2.5");
        Assert.Equal(1, PlayerPrefs.GetInt("PHealth"));
        Assert.Null(GameObject.Find("FailedPanel"));
        Near(Vector3.zero, Player.transform.position);
    }

    [Fact]
    public void RespawnPutsFreshCrateUnderTurnedPlatform()
    {
        Enter("Level1");
        // After a Z turn, the respawn replaces Crate with a clone parented to Platform at local
        // (-3, 0.5, 0); the platform's 90-degree turn maps that to world (0, 0.5, 3).
        Play("key Z", "wait 1", "land -19", "wait 2.5");
        Assert.Null(GameObject.Find("Crate"));
        Transform crate = GameObject.Find("Crate(Clone)").transform;
        Assert.Equal(GameObject.Find("Platform").transform, crate.parent);
        Near(new Vector3(-3, 0.5f, 0), crate.localPosition);
        Near(new Vector3(0, 0.5f, 3), crate.position);
    }
}
