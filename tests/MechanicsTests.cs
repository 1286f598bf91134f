/*
 * Builds small stages in code to test the movement mechanics and decor scripts: depth snapping,
 * moving platforms, pushing, pressure buttons, multi-path movers, lifts, jump pads and springs,
 * depth zones, followers, shattering tiles, scrolling materials and animator parameter lookups.
 * Stage registers a scene named T made from Scenes.BuildStage plus the caller's extra objects,
 * then loads Menu before T the way a level is entered. Box and Point make the colliders and bare
 * transforms those builds need. The build delegate only runs when T loads, so components made in
 * it are handed back to the test through captured locals.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Invector;
using Invector.vCharacterController;
using UnityEngine;
using Xunit;

public class MechanicsTests : GameTest
{
    static vThirdPersonController Player => Get<vThirdPersonController>("PlayerCharacter");

    /// <summary>A level stage with extra objects, entered from the menu.</summary>
    static void Stage(Action<Scenes.Stage> build)
    {
        EngineHost.RegisterScene("T", () => build(Scenes.BuildStage(false)));
        Load("Menu");
        Load("T");
    }

    /// <summary>
    /// Sets isTrigger from the flag, so the same helper makes solid floors and walls as well as
    /// trigger zones.
    /// </summary>
    static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Scenes.Trigger(name, at, size, parent);
        go.GetComponent<BoxCollider>().isTrigger = trigger;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// A bare named object used only for its transform, as a path point, target or end position.
    /// </summary>
    static Transform Point(float x, float y, float z) => Scenes.Obj("Point", new Vector3(x, y, z)).transform;

    /// <summary>
    /// Puts a Pushable trigger block 0.9 to the player's right, turns the player to face +x and
    /// holds right input for 0.1 so the push has begun, then returns the player's Animator.
    /// </summary>
    static Animator Push()
    {
        Stage(s => Box("Block", new Vector3(0.9f, 1, 0), Vector3.one, true, "Pushable"));
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Player.input = Vector3.right;
        Play("wait 0.1");
        return Get<Animator>("PlayerCharacter");
    }

    [Fact]
    public void PlayerHandleSnapsDepthOntoWalkwayAtObstacle()
    {
        Stage(s =>
        {
            Box("Wall", new Vector3(0, 1, 0.6f), new Vector3(2, 2, 0.1f), false, "obstacles");
            Box("Walkway", new Vector3(0, 0.5f, -2), new Vector3(2, 2, 1), true).layer = LayerMask.NameToLayer("RayTrigger");
        });
        // One step toward -z must register movement and an obstacle, keep the player facing Front
        // and snap depth to -1.5, the near face of the RayTrigger walkway centred at z -2 with
        // depth 1.
        Player.input = new Vector3(0, 0, -1);
        EngineHost.Step();
        PlayerHandle handle = Get<PlayerHandle>("PlayerCharacter");
        Assert.True(handle.IsMoving && handle.ObstacleDetected);
        Assert.Equal("Front", Player.PlayerDirection);
        Assert.Equal(-1.5f, Player.transform.position.z, 3);
    }

    [Fact]
    public void PlayerRidesMovingPlatformThroughConnector()
    {
        // Standing on a MovingPlatform-tagged lift parents the player through a connector object,
        // whose parent is the lift, so moving the lift by 1 moves the player at once; walking off
        // to x -5 clears both the flag and the parent.
        Stage(s => Box("Lift", new Vector3(0, -0.4f, 0), new Vector3(4, 1, 4), false, "MovingPlatform"));
        Transform lift = GameObject.Find("Lift").transform;
        Assert.True(Player.IsOnMovingPlatform);
        Assert.Equal(lift, Player.transform.parent.parent);
        lift.position = new Vector3(1, -0.4f, 0);
        Assert.Equal(1, Player.transform.position.x, 3);
        Play("move -5 0 0");
        Assert.False(Player.IsOnMovingPlatform);
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void MovingIntoPushableStartsPushAnimation()
    {
        // Facing the block with input toward it must set IsPushing and enter the Push state.
        Animator animator = Push();
        Assert.True(animator.GetBool("IsPushing"));
        Assert.Equal("Push", animator.currentState);
    }

    [Theory]
    [InlineData("stop")]
    [InlineData("jump")]
    [InlineData("leave")]
    public void PushEndsOnStopJumpOrLeave(string how)
    {
        // Each row ends the push differently: zero input, a jump, or the block moved out of reach
        // to x 5; a single step must then clear IsPushing.
        Animator animator = Push();
        if (how == "stop")
        {
            Player.input = Vector3.zero;
        }
        else if (how == "jump")
        {
            Player.isJumping = true;
        }
        else
        {
            GameObject.Find("Block").transform.position = new Vector3(5, 1, 0);
        }
        EngineHost.Step();
        Assert.False(animator.GetBool("IsPushing"));
    }

    [Fact]
    public void HeldButtonDrivesPlatformsOutAndBackAtDoubleSpeed()
    {
        MoveOnPush push = null;
        Stage(s =>
        {
            push = Box("Button", new Vector3(0, 0.1f, 0), Vector3.one, true).AddComponent<MoveOnPush>();
            push.gameObject.AddComponent<Animator>();
            push._EnableContainer = Scenes.Obj("Container", Vector3.zero);
            push.PlatformToMove1 = Point(5, 0, 0);
            push.StartPosition1 = Point(5, 0, 0);
            push.EndPosition1 = Point(5, 3, 0);
            push.PlatformToMove2 = Point(8, 0, 0);
            push.StartPosition2 = Point(8, 0, 0);
            push.EndPosition2 = Point(8, 0, 3);
        });
        // While the player stands on the button, both platforms must reach their end points within
        // 2.1 and the button shows PushButtonDown. Stepping off at x 10 raises it, removes the
        // container and brings both platforms back to their starts within 1.6.
        Play("wait 2.1");
        Assert.Equal(new Vector3(5, 3, 0), push.PlatformToMove1.position);
        Assert.Equal(new Vector3(8, 0, 3), push.PlatformToMove2.position);
        Assert.Equal("PushButtonDown", push.GetComponent<Animator>().currentState);
        Assert.NotNull(GameObject.Find("Container"));
        Play("move 10 0 0");
        Assert.Equal("PushButtonUp", push.GetComponent<Animator>().currentState);
        Assert.Null(GameObject.Find("Container"));
        Play("wait 1.6");
        Assert.Equal(new Vector3(5, 0, 0), push.PlatformToMove1.position);
        Assert.Equal(new Vector3(8, 0, 0), push.PlatformToMove2.position);
    }

    [Theory]
    [InlineData(true, 0, true)]
    [InlineData(false, 0, false)]
    [InlineData(false, 1, true)]
    public void FinishedPathMovesOnOnlyForMatchingFacing(bool frontOrBack, int turns, bool movesOn)
    {
        MultiMovePlatform mover = null;
        Stage(s =>
        {
            GameObject go = Box("Mover", new Vector3(0, -0.4f, 0), new Vector3(10, 1, 10), false);
            // The mover gets a kinematic Rigidbody and an EndpointSphere trigger child, which the
            // End checker at (2, -0.4, 0) meets when path 0 finishes.
            go.AddComponent<Rigidbody>().isKinematic = true;
            Box("Sphere", Vector3.zero, Vector3.one * 0.1f, true, "EndpointSphere", go.transform);
            MvEndpointCheck end = Box("End", new Vector3(2, -0.4f, 0), Vector3.one * 0.1f, true).AddComponent<MvEndpointCheck>();
            mover = end._multiMovePlatform = go.AddComponent<MultiMovePlatform>();
            mover.speed = 4;
            mover._paths = new[] { new MultiMovePlatform.Paths(), new MultiMovePlatform.Paths() };
            mover._paths[0].JumpOnFrontOrBack = frontOrBack;
            mover._paths[0].PathPoints.AddRange(new[] { Point(0, -0.4f, 0), Point(2, -0.4f, 0) });
            mover._paths[1].PathPoints.AddRange(new[] { Point(2, -0.4f, 0), Point(2, -0.4f, 2) });
        });
        // Rows: a path 0 flagged JumpOnFrontOrBack moves on to path 1 while facing Front;
        // unflagged it waits at the end of path 0 facing Front, yet moves on after one Z turn to
        // Right. Path 0 must be finished in every row, and z above 1.9 shows that path 1's leg
        // toward (2, -0.4, 2) was run.
        for (int i = 0; i < turns; i++)
        {
            Play("key Z", "wait 1");
        }
        Play("wait 1.5");
        Assert.True(mover._paths[0].EndPoinReached);
        Assert.Equal(movesOn, mover.transform.position.z > 1.9f);
    }

    [Fact]
    public void LiftRisesAndSpinsWhileStoodOnThenTurnsToTarget()
    {
        UpDownMove lift = null;
        Stage(s =>
        {
            GameObject go = Box("Lift", new Vector3(0, -0.5f, 0), new Vector3(2, 1, 2), false);
            lift = go.AddComponent<UpDownMove>();
            lift.TopPosition = Point(0, 3, 0);
            lift.ButtomPosition = Point(0, -0.5f, 0);
            lift.Target_LookAt = Point(10, 0.6f, 0);
            lift.RotationSpeed = 45;
            UpDownInvoke press = go.AddComponent<UpDownInvoke>();
            press._upDownMove = lift;
            press.Up_Direction = true;
            press._TheAnimator = go.AddComponent<Animator>();
        });
        // While stood on, the lift rises from -0.5 toward 3 and turns at 45 per second: after 1, y
        // is 0.5 and yaw lies between 40 and 60. Once the player leaves for x 10 it holds at 0.5
        // and turns to face Target_LookAt along +x, a yaw of 90.
        Play("wait 1");
        Assert.Equal(0.5f, lift.transform.position.y, 3);
        Assert.InRange(lift.transform.eulerAngles.y, 40, 60);
        Assert.Equal("UpDownUp_Down", lift.GetComponent<Animator>().currentState);
        Play("move 10 0 0", "wait 3");
        Assert.Equal(0.5f, lift.transform.position.y, 3);
        Assert.Equal(90, lift.transform.eulerAngles.y, 0);
        Assert.Equal("UpDownUp_Up", lift.GetComponent<Animator>().currentState);
    }

    // The player's feet are at 0: a pad whose top is there or within the contact offset touches it.
    [Theory]
    [InlineData(-0.5f, true)]
    [InlineData(-0.52f, false)]
    public void PingPongLongJumpsTouchingPlayer(float padY, bool jumps)
    {
        // A pad of height 1 has its top at padY + 0.5: 0 for -0.5 and -0.02 for -0.52. The first
        // launches a long jump at longJumpSpeed, the second leaves vertical speed at 0.
        Stage(s => Box("Pad", new Vector3(0, padY, 0), new Vector3(2, 1, 2), false).AddComponent<PingPong>());
        Assert.Equal(jumps, Player.isJumping);
        Assert.Equal(jumps ? Player.longJumpSpeed : 0, Player.verticalVelocity);
    }

    [Theory]
    [InlineData("MovingPlatform", 0.9f, true)]
    [InlineData("Untagged", 0.9f, false)]
    [InlineData("MovingPlatform", 3f, false)]
    public void SpringJumpsOnlyFromMovingPlatformWhileTouching(string floor, float springX, bool jumps)
    {
        Stage(s =>
        {
            Box("Floor", new Vector3(0, -0.4f, 0), new Vector3(2, 1, 2), false, floor);
            Box("Spring", new Vector3(springX, 1, 0), Vector3.one, false).AddComponent<Spring>();
        });
        // Rows: on a MovingPlatform floor with the spring 0.9 away a jump starts; an untagged
        // floor, or a spring at x 3 out of reach, gives none. PerformLongJump is called directly
        // rather than through a collision.
        Get<Spring>("Spring").PerformLongJump();
        Assert.Equal(jumps, Player.isJumping);
    }

    [Fact]
    public void DepthZoneUnlocksInsideSnapsToEntryAndLocksOnExit()
    {
        Stage(s => Box("Zone", new Vector3(0, 1, 0), new Vector3(2, 2, 10), true).AddComponent<ZTriggerMove>().EntryPointTop = Point(0, 0, 2).gameObject);
        Player.PlayerDirection = "Front";
        Player.LockZMovement = true;
        // Inside the zone facing Front, one step must unlock z and snap depth to the entry point's
        // z of 2; walking out to x 5 locks z again.
        EngineHost.Step();
        Assert.False(Player.LockZMovement);
        Assert.Equal(2, Player.transform.position.z, 3);
        Play("move 5 0 0");
        Assert.True(Player.LockZMovement);
    }

    [Theory]
    [InlineData(true, 0, true)]
    [InlineData(false, 0, false)]
    [InlineData(false, 1, true)]
    public void ZMoveSnapsDepthOnlyForItsFacing(bool frontOrBack, int turns, bool snaps)
    {
        Stage(s =>
        {
            ZMove zone = Box("Zone", new Vector3(0, 1, 0), new Vector3(2, 2, 10), true).AddComponent<ZMove>();
            zone.TargetPoint = Point(0, 0, 2).gameObject;
            zone.MoveOnFrontOrBack = frontOrBack;
        });
        // Rows as in the multi-path test: a MoveOnFrontOrBack zone snaps depth to 2 while facing
        // Front, and a zone without the flag snaps only after one Z turn.
        for (int i = 0; i < turns; i++)
        {
            Play("key Z", "wait 1");
        }
        EngineHost.Step();
        Assert.Equal(snaps ? 2 : 0, Player.transform.position.z, 3);
    }

    [Fact]
    public void FollowersTrackPlayerAndPlatform()
    {
        Stage(s =>
        {
            StickToPlayer label = Scenes.Obj("Label", Vector3.zero).AddComponent<StickToPlayer>();
            label.TheCamera = s.Cam.transform;
            label.YpozVariant = 2;
            Scenes.Obj("Shadow", new Vector3(1, 0, 2)).AddComponent<KeepPosVariant>()._Platform = s.Platform;
            GameObject seat = Box("Seat", new Vector3(4, 1, 0), Vector3.one, true);
            seat.AddComponent<PlayerSetParent>().ThePlayer = GameObject.Find("PlayerCharacter").transform;
            seat.AddComponent<RotateContinuously>();
            Box("Fragment", new Vector3(4, 1, 0), Vector3.one * 0.2f, false).AddComponent<Rigidbody>();
        });
        // Moving the Platform to z 5 must carry the Shadow from (1, 0, 2) to (1, 0, 7), keeping
        // its offset from the platform.
        GameObject.Find("Platform").transform.position = new Vector3(0, 0, 5);
        EngineHost.Step();
        // Only the player is parented, not anything else inside the seat.
        Assert.Null(Player.transform.parent);
        Vector3 ahead = Player.transform.rotation * Vector3.forward;
        // With the player at (4, 1, 0), the label's YpozVariant of 2 places it at height 3, and
        // its z is expected at -12.
        Play("move 4 1 0");
        Assert.Equal(new Vector3(4, 3, -12), GameObject.Find("Label").transform.position);
        Assert.Equal(new Vector3(1, 0, 7), GameObject.Find("Shadow").transform.position);
        EngineHost.Step();
        // The next step makes the seat the player's grandparent through the connector.
        Assert.Equal(GameObject.Find("Seat").transform, Player.transform.parent.parent);
        // The connector cancels the seat's spin, so the player keeps facing the same way.
        Play("wait 1");
        Assert.True(Vector3.Dot(Player.transform.rotation * Vector3.forward, ahead) > 0.999f);
    }

    [Fact]
    public void ShatteringTileLoosensInTurnAndRespawns()
    {
        GameObject tile = null;
        List<RandomMove> pieces = new List<RandomMove>();
        Stage(s =>
        {
            GameObject holder = Scenes.Obj("Holder", Vector3.zero);
            holder.AddComponent<RespawnShatter>().PrefabShattered = EngineHost.Prefab("Shatter");
            GameObject shatter = Scenes.Obj("Shatter", Vector3.zero, holder.transform);
            tile = Box("Tile", new Vector3(0, -0.4f, 0), new Vector3(2, 1, 2), false, parent: shatter.transform);
            tile.AddComponent<MeshRenderer>();
            InvokeShatter invoke = tile.AddComponent<InvokeShatter>();
            invoke.ParentPlatform = shatter;
            invoke.WaitBeforeDestroy = 0.5f;
            // Pieces start disabled because the tile enables them itself; equal minimum and
            // maximum speeds fix each piece's speed at 1.
            for (int i = 1; i <= 4; i++)
            {
                RandomMove piece = Scenes.Obj("Piece", Vector3.zero, shatter.transform).AddComponent<RandomMove>();
                piece.enabled = false;
                piece.MinMvSpeed = piece.MaxMvSpeed = 1;
                pieces.Add(piece);
                // The groups are serialized private lists, filled as the scene file would.
                ((List<GameObject>)typeof(InvokeShatter).GetField("Block0" + i, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(invoke)).Add(piece.gameObject);
            }
            RandomForce chip = Scenes.Obj("Chip", Vector3.zero, shatter.transform).AddComponent<RandomForce>();
            chip.rb = chip.gameObject.AddComponent<Rigidbody>();
        });
        // RandomForce must give the chip an upward velocity between 0.2 and 0.25 as soon as the
        // scene starts.
        Assert.InRange(Get<Rigidbody>("Chip").velocity.y, 0.2f, 0.25f);
        // With the player on the tile it is still visible at 0.9 and hidden by 1.1, when the
        // fourth piece group has loosened and dropped below its start while the third still waits.
        Play("wait 0.9");
        Assert.True(tile.GetComponent<Renderer>().enabled);
        Play("wait 0.2");
        Assert.False(tile.GetComponent<Renderer>().enabled);
        Assert.True(pieces[3].enabled && !pieces[2].enabled);
        Assert.True(pieces[3].transform.localPosition.y < 0);
        // By 1.7 the first group is loose as well and the tile's collider is off.
        Play("wait 0.6");
        Assert.True(pieces[0].enabled);
        Assert.False(tile.GetComponent<BoxCollider>().enabled);
        // By 2.3 the original Shatter is gone and a clone sits under Holder at local zero.
        Play("wait 0.6");
        Assert.Null(GameObject.Find("Shatter"));
        Transform copy = GameObject.Find("Shatter(Clone)").transform;
        Assert.Equal(GameObject.Find("Holder").transform, copy.parent);
        Assert.Equal(Vector3.zero, copy.localPosition);
    }

    [Fact]
    public void DecorSpinsScrollsAndSorts()
    {
        EngineHost.RegisterScene("T", () =>
        {
            // The fan turns 30 degrees per second about y. Both planes are given one shared
            // material at build, yet each must scroll by its own speedX, 0.1 and 0.3 per second,
            // which holds only if reading Renderer.material gives each renderer its own instance.
            // SetOrderLayer must apply the Front layer and order 3 to the sign's renderer.
            Scenes.Obj("Fan", Vector3.zero).AddComponent<RotateContinuously>();
            Material shared = new Material();
            foreach ((string name, float speed) in new[] { ("Water", 0.1f), ("Lake", 0.3f) })
            {
                MeshRenderer plane = Scenes.Obj(name, Vector3.zero).AddComponent<MeshRenderer>();
                plane.material = shared;
                plane.gameObject.AddComponent<WaterAnimator>().speedX = speed;
            }
            SetOrderLayer order = Scenes.Obj("Sign", Vector3.zero).AddComponent<MeshRenderer>().gameObject.AddComponent<SetOrderLayer>();
            order.sortingLayerName = "Front";
            order.orderInLayer = 3;
        });
        Load("T");
        Transform fan = GameObject.Find("Fan").transform;
        Material water = Get<Renderer>("Water").material, lake = Get<Renderer>("Lake").material;
        float spin = fan.eulerAngles.y, scroll = water.mainTextureOffset.x, lakeScroll = lake.mainTextureOffset.x;
        Play("wait 1");
        Assert.Equal(30, fan.eulerAngles.y - spin, 2);
        Assert.Equal(0.1, water.mainTextureOffset.x - scroll, 3);
        Assert.Equal(0.3, lake.mainTextureOffset.x - lakeScroll, 3);
        Assert.Equal("Front", Get<Renderer>("Sign").sortingLayerName);
        Assert.Equal(3, Get<Renderer>("Sign").sortingOrder);
    }

    [Fact]
    public void AnimatorParameterGivesHashOfExactName()
    {
        Stage(s => { });
        // vAnimatorParameter converts to the Animator hash of its name when the animator has that
        // parameter.
        Assert.Equal(Animator.StringToHash("IsPushing"), (int)new vAnimatorParameter(Get<Animator>("PlayerCharacter"), "IsPushing"));
    }

    [Theory]
    [InlineData("isPushing", AnimatorControllerParameterType.Bool, false, false)]
    [InlineData("IsPushing", AnimatorControllerParameterType.Float, true, false)]
    [InlineData("IsPushing", AnimatorControllerParameterType.Bool, true, true)]
    public void ParameterLookupNeedsExactNameAndType(string name, AnimatorControllerParameterType type, bool contains, bool ofType)
    {
        Stage(s => { });
        Animator animator = Get<Animator>("PlayerCharacter");
        // Rows: a wrongly cased name is not found, so the type check fails and the conversion
        // gives -1; the right name with the wrong type is found but fails the type check; matching
        // name and type pass both checks.
        Assert.Equal(contains, animator.ContainsParam(name));
        Assert.Equal(ofType, animator.HasParameterOfType(name, type));
        Assert.Equal(contains ? Animator.StringToHash(name) : -1, (int)new vAnimatorParameter(animator, name));
    }
}
