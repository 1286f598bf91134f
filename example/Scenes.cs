// Host example: builds in code what each of the game's scenes would hold (blank art and sound).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ControlFreak2;
using Invector.vCharacterController;
using Invector.vCharacterController.vActions;

/// <summary>
/// The scene builders. A level lies along x at y 0, z 0, facing Front: the player starts at
/// x 0, the cubes stand at x 3, 5, ... 17, the key at 19, the door trigger at 22, the diamond at
/// 25 (a crate the SpawnManager respawns at -3). In the tutorial: vines 3, move on vines 6, the
/// cube 9 and the key 11 (hint zone 7.5 to 12.5), the door 15, the exit 18, the locked door -4.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Start registers these builders and then loads "Loading". LoadingScreen_Mobile in
    /// that scene is handed "Menu".
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("Menu", Menu);
        EngineHost.RegisterScene("Worlds", Worlds);
        // The LevelLoader object is created inside the lambda, so it exists only when the builder
        // runs, not at registration. The two loader scenes differ only in the component added.
        EngineHost.RegisterScene("LevelLoad", () => LevelLoad(new GameObject("LevelLoader").AddComponent<LevelLoader>()));
        EngineHost.RegisterScene("LevelLoadStatic", () => LevelLoad(new GameObject("LevelLoader").AddComponent<LevelLoaderStatic>()));
        // Level1 to Level3 share one builder and so one layout. GameManager.LoadNextLevel parses
        // the number after "Level" in the scene name, so these names must keep that form.
        for (int n = 1; n <= 3; n++)
        {
            EngineHost.RegisterScene("Level" + n, Level);
        }
        EngineHost.RegisterScene("Tutorial", Tutorial);
    }

    // ---- makers ----

    public static GameObject Obj(string name, Vector3 localPosition, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the position set next is taken relative to the parent.
        // With a null parent it is a world position.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static GameObject Ui(string name, Transform parent, string text = null)
    {
        // The object is made with a RectTransform because Program.Describe lists only
        // RectTransform objects. One with no Graphic is always listed, by its name alone.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        if (text != null)
        {
            // Only a non-null text adds a Text, so Ui(name, parent) gives a bare object.
            go.AddComponent<Text>().text = text;
        }
        return go;
    }

    /// <summary>
    /// The default "" is not null, so Ui always adds a Text here and GetComponent finds it. Passing
    /// null would return null.
    /// </summary>
    public static Text Txt(string name, Transform parent, string text = "") => Ui(name, parent, text).GetComponent<Text>();

    /// <summary>
    /// The Image has no sprite, so Describe shows only its name until a sprite is set.
    /// </summary>
    public static Image Img(string name, Transform parent) => Ui(name, parent).AddComponent<Image>();

    public static Button Btn(string name, Transform parent, UnityAction onClick = null)
    {
        Image image = Img(name, parent);
        Button button = image.gameObject.AddComponent<Button>();
        // Program.Tap reads button.image.enabled before invoking onClick, so every button made
        // here needs its image set.
        button.image = image;
        if (onClick != null)
        {
            // A null action leaves onClick empty. Worlds adds its listener later, once the
            // UnlockLevels component it calls exists.
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>A trigger box of that size centred on the local point.</summary>
    public static GameObject Trigger(string name, Vector3 localPosition, Vector3 size, Transform parent)
    {
        GameObject go = Obj(name, localPosition, parent);
        BoxCollider box = go.AddComponent<BoxCollider>();
        // The box centre stays at the object's origin. For example, size (5, 2, 1) at x 10 spans x
        // 7.5 to 12.5.
        box.size = size;
        box.isTrigger = true;
        return go;
    }

    /// <summary>
    /// This is a sprite with only a name, which Describe prints in brackets.
    /// </summary>
    public static Sprite Art(string name) => new Sprite { name = name };

    public static Transform Canvas()
    {
        // The canvas is not parented. Describe skips objects that carry a Canvas, so only the
        // canvas's children show.
        GameObject go = new GameObject("Canvas", typeof(RectTransform));
        go.AddComponent<Canvas>();
        return go.transform;
    }

    /// <summary>"SoundManager" with its audio button, five effects and one music track.</summary>
    public static SoundManager Sound(Transform canvas)
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.AudioOnSprite = Art("AudioOn");
        sound.AudioOffSprite = Art("AudioOff");
        sound.AudioButton = Btn("Audio", canvas, sound.AudioOnOff);
        sound.AudioButton.image.sprite = sound.AudioOnSprite;
        sound.musicVolume = 0.5f;
        foreach (string name in new[] { "Button01", "OpenDoor", "CollectCube", "PlayerDeath", "LevelUp" })
        {
            // Each effect is 22050 samples, mono, at 44100 Hz, which is half a second of silent
            // audio named after the effect.
            sound.additionalGameSounds.Add(new SoundManager.AdditionalGameSounds { soundName = name, sound = AudioClip.Create(name, 22050, 1, 44100, false) });
        }
        // 44100 × 60 samples at 44100 Hz in two channels gives one 60-second track.
        sound.backgroundMusic.Add(AudioClip.Create("Music", 44100 * 60, 2, 44100, false));
        return sound;
    }

    // ---- scenes ----

    static void Loading()
    {
        Txt("LoadingText", Canvas(), "Loading...");
        new GameObject("LoadingScreen").AddComponent<LoadingScreen_Mobile>().sceneToLoad = "Menu";
    }

    static void Menu()
    {
        // GameManager.Start reads ADSManager.instance, and neither the level builder nor the
        // tutorial builder creates one. Levels therefore rely on the ADSManager made here still
        // being there.
        ADSManager ads = new GameObject("ADSManager").AddComponent<ADSManager>();
        ads.OnUserEarnedRewardEvent.AddListener(ads.HandleUserReward);
        Transform canvas = Canvas();
        Sound(canvas);
        // PreviousScene is "Loading" from the menu; Worlds passes "Menu".
        MenuManager menu = MenuUi(canvas, "Loading");
        Btn("Play", canvas, menu.PlayButton);
        Btn("HowToPlay", canvas, menu.HowToPlayButton);
        Btn("Worlds", canvas, menu.WorldsBtn);
    }

    /// <summary>MenuManager with the lives text and the fail panel (its lives, Watch video, Close).</summary>
    static MenuManager MenuUi(Transform canvas, string previousScene)
    {
        MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        menu.PreviousScene = previousScene;
        menu.PlayerHealthTxt = Txt("Lives", canvas);
        menu.FailPanel = Ui("FailPanel", canvas, "No lives left");
        // FailLives, WatchVideo and Close are children of FailPanel, so they hide and show with
        // it.
        menu.PlayerHealthTxtTwo = Txt("FailLives", menu.FailPanel.transform);
        Btn("WatchVideo", menu.FailPanel.transform, menu.WatchVideo);
        Btn("Close", menu.FailPanel.transform, menu.BTNClosePanel);
        // The panel is switched off only after its children are built. FindObjectsOfType skips
        // inactive objects, so Describe leaves out the panel and its contents until something
        // activates it.
        menu.FailPanel.SetActive(false);
        return menu;
    }

    static void Worlds()
    {
        Transform canvas = Canvas();
        Sound(canvas);
        MenuManager menu = MenuUi(canvas, "Menu");
        Btn("Back", canvas, menu.BTNBack);
        for (int n = 1; n <= 3; n++)
        {
            // The button is made without an action because PlayLevel belongs to the UnlockLevels
            // component added next, so the listener is added last.
            Button button = Btn("PlayLevel" + n, canvas);
            UnlockLevels unlock = button.gameObject.AddComponent<UnlockLevels>();
            unlock.LevelNumber = n;
            unlock.LevelButton = button;
            unlock.FailPanel = menu.FailPanel;
            // The lock image is a child of its button, named Lock1 to Lock3.
            unlock.LockImage = Img("Lock" + n, button.transform).gameObject;
            button.onClick.AddListener(unlock.PlayLevel);
        }
    }

    /// <summary>LevelLoader or LevelLoaderStatic: same fields, three levels.</summary>
    static void LevelLoad(dynamic loader)
    {
        // loader is dynamic because LevelLoader and LevelLoaderStatic are used through the same
        // field names with no common type here. The fields bind at run time, so a name missing on
        // either type throws only when this builder runs.
        Transform canvas = Canvas();
        Sound(canvas);
        loader.LevelImage = Img("LevelImage", canvas);
        loader.LevelName = Txt("LevelName", canvas);
        for (int n = 1; n <= 3; n++)
        {
            // Names and pictures pair by index: index 0 holds "Level 1" and Level1Picture, up to
            // index 2 for level 3.
            loader.LevelsNames.Add("Level " + n);
            loader.LevelsPictures.Add(Art("Level" + n + "Picture"));
        }
    }

    /// <summary>What a level and the tutorial share.</summary>
    public class Stage
    {
        /// <summary>
        /// BuildStage returns these shared parts so the level and tutorial builders put their
        /// pickups, triggers and buttons on the same canvas, camera, GameManager and platform.
        /// </summary>
        public Transform Canvas;
        public Camera Cam;
        public GameManager Gm;
        public Transform Platform;
        public GameObject CubeIcon;
        public GameObject KeyIcon;
    }

    static void Level()
    {
        Stage s = BuildStage(false);
        for (int i = 1; i <= 8; i++)
        {
            // x is 1 + 2i, so Cube1 sits at 3 and Cube8 at 17. y 0.5 puts each unit trigger's
            // centre half a unit up, so its bottom touches y 0.
            Pickup<CollectCube>(s, "Cube" + i, new Vector3(1 + 2 * i, 0.5f, 0), s.CubeIcon);
        }
        Pickup<CollectKey>(s, "Key", new Vector3(19, 0.5f, 0), s.KeyIcon);
        // The trigger and its door share the point x 22; the trigger's height of 2 covers y 0 to
        // 2.
        OpenDoor open = Trigger("DoorTrigger", new Vector3(22, 1, 0), new Vector3(1, 2, 1), s.Platform).AddComponent<OpenDoor>();
        open.OpenOnFront = true;
        open._doorState = Door("Door", new Vector3(22, 1, 0), s.Platform);
        Trigger("Diamond", new Vector3(25, 0.5f, 0), Vector3.one, s.Platform).AddComponent<CollectDiamond>();
        // The BTNController sits on the button's own object, and its RotateLeft or RotateRight
        // becomes the click action.
        BTNController left = Btn("BTN_Left", s.Canvas).gameObject.AddComponent<BTNController>();
        left.GetComponent<Button>().onClick.AddListener(left.RotateLeft);
        BTNController right = Btn("BTN_Right", s.Canvas).gameObject.AddComponent<BTNController>();
        right.GetComponent<Button>().onClick.AddListener(right.RotateRight);
    }

    static void Tutorial()
    {
        Stage s = BuildStage(true);
        TutorialManager tm = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        // Each Touch call fills two TutorialManager fields: the touch button, and its lock image
        // through out.
        tm.RightButton = Touch("Right", s.Canvas, out tm.RightButtonSprite);
        tm.LeftButton = Touch("Left", s.Canvas, out tm.LeftButtonSprite);
        tm.UpButton = Touch("Up", s.Canvas, out tm.UpButtonSprite);
        tm.DownButton = Touch("Down", s.Canvas, out tm.DownButtonSprite);
        tm.SpinRightButton = Touch("SpinRight", s.Canvas, out tm.SpinRightButtonSprite);
        tm.SpinLeftButton = Touch("SpinLeft", s.Canvas, out tm.SpinLeftButtonSprite);
        tm.JumpButton = Touch("Jump", s.Canvas, out tm.JumpButtonSprite);
        // Unlike the locked-door dialog below, these dialogs and tap buttons are not switched off
        // here.
        tm.TutoDialogOne = Ui("Dialog1", s.Canvas, "Welcome! Help the hero out of each level.");
        tm.TutoDialogTwo = Ui("Dialog2", s.Canvas, "Collect 8 cubes and the key to open the door.");
        tm.TutoDialogThree = Ui("Dialog3", s.Canvas, "Turn the level to find the way.");
        tm.TutoDialogFour = Ui("Dialog4", s.Canvas, "Move left and right.");
        tm.TutoDialogFive = Ui("Dialog5", s.Canvas, "Jump.");
        tm.TutoDialogSix = Ui("Dialog6", s.Canvas, "Move up and down, and turn the level.");
        tm.TutoDialogVines = Ui("DialogVines", s.Canvas, "Vines can be climbed.");
        tm.TutoDialogMoveVines = Ui("DialogMoveVines", s.Canvas, "Move along the vines.");
        tm.TutoDialogDoor = Ui("DialogDoor", s.Canvas, "The door is open.");
        tm.TutoDialogCube = Ui("DialogCube", s.Canvas, "Collect the cube and the key.");
        tm.TutoDialogFinal = Ui("DialogFinal", s.Canvas, "Well done!");
        // Each tap button calls the TutorialManager step method with the same number; TapToPlay
        // calls TutoPlayButton.
        tm.TaptocontinueOne = Btn("TapToContinue1", s.Canvas, tm.ContinueOnTapOne);
        tm.TaptocontinueTwo = Btn("TapToContinue2", s.Canvas, tm.ContinueOnTapTwo);
        tm.TaptocontinueThree = Btn("TapToContinue3", s.Canvas, tm.ContinueOnTapThree);
        tm.TaptocontinueFour = Btn("TapToContinue4", s.Canvas, tm.ContinueOnTapFour);
        tm.TaptocontinueFive = Btn("TapToContinue5", s.Canvas, tm.ContinueOnTapFive);
        tm.TaptocontinueSix = Btn("TapToContinue6", s.Canvas, tm.ContinueOnTapSix);
        tm.TaptoPlay = Btn("TapToPlay", s.Canvas, tm.TutoPlayButton);

        Transform p = s.Platform;
        tm.VinesTriggerObject = Trigger("VinesTrigger", new Vector3(3, 1, 0), new Vector3(1, 2, 1), p);
        tm.VinesTriggerObject.AddComponent<VinesTutoTrigger>();
        tm.MoveOnVinesTriggerObject = Trigger("MoveOnVinesTrigger", new Vector3(6, 1, 0), new Vector3(1, 2, 1), p);
        tm.MoveOnVinesTriggerObject.AddComponent<TutoMoveOnVines>();
        // The tutorial cube and key are ordinary pickups with a tutorial component added, and that
        // component is given the TutorialManager.
        GameObject cube = Pickup<CollectCube>(s, "Cube", new Vector3(9, 0.5f, 0), s.CubeIcon);
        cube.AddComponent<TutoCollectCube>()._tutorialManager = tm;
        GameObject key = Pickup<CollectKey>(s, "Key", new Vector3(11, 0.5f, 0), s.KeyIcon);
        key.AddComponent<TutoCollectKey>()._tutorialManager = tm;
        // Width 5 centred at x 10 spans 7.5 to 12.5, so this zone encloses both the cube at 9 and
        // the key at 11.
        tm.CubeKeyTrigger = Trigger("CubeKeyTrigger", new Vector3(10, 1, 0), new Vector3(5, 2, 1), p);
        CubeTutoTrigger hint = tm.CubeKeyTrigger.AddComponent<CubeTutoTrigger>();
        hint.theCubeObj = cube;
        hint.theKeyObj = key;
        tm.OpenDoorTrigger = Trigger("OpenDoorTrigger", new Vector3(15, 1, 0), new Vector3(1, 2, 1), p);
        // The door and the trigger that refers to it sit at the same point, x 15.
        tm.OpenDoorTrigger.AddComponent<OpenDoorTutoTrigger>()._doorState = Door("Door", new Vector3(15, 1, 0), p);
        Trigger("Exit", new Vector3(18, 1, 0), new Vector3(1, 2, 1), p).AddComponent<TutoGoToGame>()._tutorialManager = tm;
        // At x -4 this door lies behind the start at x 0, the opposite way from the rest of the
        // course.
        LockedDoorTutoTrigger locked = Trigger("LockedDoorTrigger", new Vector3(-4, 1, 0), new Vector3(1, 2, 1), p).AddComponent<LockedDoorTutoTrigger>();
        locked._doorState = Door("LockedDoor", new Vector3(-4, 1, 0), p);
        locked.TutoPanelDialog = Ui("DialogLockedDoor", s.Canvas, "This door needs 8 cubes and the key.");
        // Its dialog starts hidden, unlike the other dialogs.
        locked.TutoPanelDialog.SetActive(false);
    }

    /// <summary>A Control Freak touch button and the lock sprite over it.</summary>
    static TouchButton Touch(string name, Transform canvas, out GameObject sprite)
    {
        TouchButton button = Ui(name, canvas).AddComponent<TouchButton>();
        // The lock image is a sibling under the canvas, not a child of the touch button.
        sprite = Img(name + "Lock", canvas).gameObject;
        return button;
    }

    /// <summary>
    /// Canvas, SoundManager, camera, GameManager with its counters and failed panel, the
    /// platform, "Rotate_Level" with its "RotPoint", the player and a respawned crate.
    /// </summary>
    public static Stage BuildStage(bool tutorial)
    {
        Stage s = new Stage();
        s.Canvas = Canvas();
        Sound(s.Canvas);
        // A new Camera faces +z, so from z -12 and 3 units up it looks at the level laid along x
        // at z 0.
        s.Cam = Obj("Main Camera", new Vector3(0, 3, -12)).AddComponent<Camera>();

        GameManager gm = s.Gm = new GameObject("GameManager").AddComponent<GameManager>();
        // The cast holds because Img builds on Ui, which gives every object a RectTransform.
        gm.CubetargetPosition = (RectTransform)Img("CubeCounter", s.Canvas).transform;
        gm.KeytargetPosition = (RectTransform)Img("KeyCounter", s.Canvas).transform;
        gm.CubetargetPosition.position = new Vector3(80, 1000, 0);
        gm.KeytargetPosition.position = new Vector3(200, 1000, 0);
        gm._FailedPanel = Ui("FailedPanel", s.Canvas, "No lives left");
        // ADSManager.instance is read when the button is tapped, not here. Menu's builder is the
        // only one here that makes an ADSManager.
        Btn("WatchVideo", gm._FailedPanel.transform, () => ADSManager.instance.ShowRewardBasedVideo());
        // The panel is switched off after its button is added, so the panel and WatchVideo stay
        // out of Describe until shown.
        gm._FailedPanel.SetActive(false);

        s.Platform = Obj("Platform", Vector3.zero).transform;
        // AllTriggers, the crate, the pickups, the doors and the triggers are all children of
        // Platform and keep their places relative to it; the player is not.
        GameObject allTriggers = Obj("AllTriggers", Vector3.zero, s.Platform);

        // Program.Player and GameManager.Start find the player by this exact name.
        GameObject player = Obj("PlayerCharacter", Vector3.zero);
        player.tag = "Player";
        BoxCollider body = player.AddComponent<BoxCollider>();
        // Centre (0, 1, 0) with size (1, 2, 1) makes the body span y 0 to 2 above the player's
        // feet at the origin.
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(1, 2, 1);
        Rigidbody rb = player.AddComponent<Rigidbody>();
        Animator animator = player.AddComponent<Animator>();
        animator.parameters = new[] { new AnimatorControllerParameter { name = "IsPushing", type = AnimatorControllerParameterType.Bool } };
        vThirdPersonController controller = player.AddComponent<vThirdPersonController>();
        // This is the player's only renderer. Describe reads it for "(gone)", the death script
        // gets it, and GameManager's respawn re-enables it.
        MeshRenderer look = player.AddComponent<MeshRenderer>();
        PlayerHandle handle = player.AddComponent<PlayerHandle>();
        // The right and left obstacle points sit 0.3 to either side at height 1, the middle of the
        // body.
        handle.ObstacleRayPointRight = Obj("ObstacleRayPointRight", new Vector3(0.3f, 1, 0), player.transform);
        handle.ObstacleRayPointLeft = Obj("ObstacleRayPointLeft", new Vector3(-0.3f, 1, 0), player.transform);
        handle.DownRayPoz = Obj("DownRayPoz", new Vector3(0, 0.1f, 0), player.transform);
        handle.StartPoz1 = Obj("StartPoz1", new Vector3(0, 0.5f, 0), player.transform);
        handle.StartPoz2 = Obj("StartPoz2", new Vector3(0, 0.5f, 0), player.transform);
        handle.ButtomJumpRay = Obj("ButtomJumpRay", new Vector3(0, 0.1f, 0), player.transform);
        handle.TheCamera = s.Cam.transform;
        handle.Platform = s.Platform;
        handle.obstacleDetectDistance = 0.6f;
        handle.MovingPlatformDistance = 1f;
        player.AddComponent<PushObject>().animationClip = "Push";
        player.AddComponent<vFreeClimb>();
        // dynamic lets PlayerDeathTuto and PlayerDeath take the assignments below by field name.
        // The tutorial gets PlayerDeathTuto, and Describe shows lives only when a PlayerDeath is
        // present, so the tutorial shows no lives.
        dynamic death = tutorial ? (dynamic)player.AddComponent<PlayerDeathTuto>() : player.AddComponent<PlayerDeath>();
        death._playerController = controller;
        death._gameManager = gm;
        death._Renderers.Add(look);
        death.WaitBeforeFade = 1f;
        death.DeathFxPrefab = EngineHost.Prefab("DeathFx");
        death.DeathFxPrefab2 = EngineHost.Prefab("DeathFx2");
        death.m_Rigidbody = rb;

        // Describe looks up this object by the name "Rotate_Level" to tell a level from a menu
        // scene.
        RotateLevel rotate = new GameObject("Rotate_Level").AddComponent<RotateLevel>();
        RotPoint pivot = new GameObject("RotPoint").AddComponent<RotPoint>();
        pivot._rotateLevel = rotate;
        // RotateLevel gets the same Rigidbody that the death script holds.
        rotate.m_Rigidbody = rb;
        rotate._rotPoint = pivot;
        rotate.Platform = s.Platform;
        rotate.AllTriggers = allTriggers;

        SpawnManager spawn = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        spawn._platform = s.Platform;
        // GameManager's respawn calls RespawnObjects on every SpawnManager; here each of its three
        // lists gets one entry.
        spawn.OldObjects.Add(Obj("Crate", new Vector3(-3, 0.5f, 0), s.Platform));
        spawn.ObjectsToRespawn.Add(EngineHost.Prefab("Crate"));
        spawn.ObjectsPosition.Add(Vector3.zero);

        // The icons are made last; Pickup passes them on as CollectType.
        s.CubeIcon = Icon("CubeIcon", "Cube");
        s.KeyIcon = Icon("KeyIcon", "Key");
        return s;
    }

    /// <summary>A cube or key trigger on the platform, with CollectCube or CollectKey.</summary>
    static GameObject Pickup<T>(Stage s, string name, Vector3 position, GameObject icon) where T : MonoBehaviour
    {
        GameObject go = Trigger(name, position, Vector3.one, s.Platform);
        // collect is dynamic because T is known only as a MonoBehaviour. CollectCube and
        // CollectKey are set through the same field names, bound at run time.
        dynamic collect = go.AddComponent<T>();
        collect._gameManager = s.Gm;
        collect._cam = s.Cam;
        collect._canvas = s.Canvas.GetComponent<Canvas>();
        collect.CollectType = icon;
        // ParentObject is the pickup's own trigger object.
        collect.ParentObject = go;
        return go;
    }

    static DoorState Door(string name, Vector3 position, Transform platform)
    {
        GameObject door = Obj(name, position, platform);
        // The Animator is added here because DoorState.PlayDoorAnim fetches it from this same
        // object when the door opens.
        door.AddComponent<Animator>();
        return door.AddComponent<DoorState>();
    }

    /// <summary>
    /// A pick-up icon that flies to its counter: a UI prefab, out of the scene until CollectCube
    /// or CollectKey instantiates it.
    /// </summary>
    static GameObject Icon(string name, string type)
    {
        // Only these two icons are requested with ui: true; the crate and death prefabs use the
        // default.
        GameObject icon = EngineHost.Prefab(name, ui: true);
        icon.AddComponent<Image>();
        PickUpUIMove move = icon.AddComponent<PickUpUIMove>();
        move.ObjectType = type;
        move.Speed = 20f;
        move.closeEnough = 5f;
        return icon;
    }
}
