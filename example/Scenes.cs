// Does the engine's scene loader's part: builds each scene that the game loads, by the name it
// loads, with the game's own components and the objects and fields that each one finds or reads.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    public static void Register()
    {
        // Each builder runs inside Engine.Load while waking is held off, so every field set here
        // is in place before any script's Awake runs; Awake only comes once the whole builder has
        // finished.
        Engine.Scenes["Splash"] = () =>
        {
            Obj("Splash").AddComponent<Splash>();
            var logo = Obj("Logo");
            Obj("StudioName", logo);
            var destructor = logo.AddComponent<TimedObjectDestructor>();
            // Private fields are set by exact name through reflection; a misspelt name makes
            // GetField return null and SetValue throw.
            Set(destructor, "m_TimeOut", 0.5f);
            Set(destructor, "m_DetachChildren", true);
        };
        Engine.Scenes["MainMenu"] = () =>
        {
            MainCamera();
            // The settings dialogue starts inactive, and the menu script only holds a reference to
            // it.
            Obj("Menu").AddComponent<MainMenu>().SettingDialogue = Obj("SettingDialogue", active: false);
            Obj("StaticVariables").AddComponent<StaticVariables>();
        };
        Engine.Scenes["VehicleSelection"] = () =>
        {
            Obj("CharacterList");
            Obj("CarStand").AddComponent<RotationScrpt>();
            var selection = Obj("CarSelection").AddComponent<CarSelection>();
            // The car selection gets an empty character list, and CharacterList has no children.
            selection.characterList = new List<GameObject>();
            selection.power1 = Obj("PowerBar1");
            selection.powr2 = Obj("PowerBar2");
            selection.power3 = Obj("PowerBar3");
        };
        Engine.Scenes["LevelSelection"] = () =>
        {
            MainCamera();
            var selection = Obj("LevelSelection").AddComponent<LevelSelection>();
            // Both arrays have one slot per level, and slot i holds LevelButton(i+1), so
            // LevelButton1 is at index 0.
            selection.LevelButtons = new GameObject[StaticVariables.MaxLevels];
            selection.Locks = new GameObject[StaticVariables.MaxLevels];
            for (int i = 0; i < StaticVariables.MaxLevels; i++)
            {
                selection.LevelButtons[i] = Obj("LevelButton" + (i + 1));
                selection.LevelButtons[i].AddComponent<Button>();
                // Each lock is a child of its button, so deactivating a button also hides its lock
                // through activeInHierarchy.
                selection.Locks[i] = Obj("Lock" + (i + 1), selection.LevelButtons[i]);
            }
            selection.loadingIMG = Obj("LoadingImage", active: false);
        };
        // GamePlay is long enough to get its own method rather than a lambda.
        Engine.Scenes["GamePlay"] = GamePlayScene;
        Engine.Scenes["GameOver"] = () =>
        {
            MainCamera();
            var over = Obj("GameOver").AddComponent<GameOver>();
            over.crash = Obj("CrashPanel", active: false);
            over.timeUp = Obj("TimeUpPanel", active: false);
            over.levelComplete = Obj("LevelCompletePanel", active: false);
            over.restartButton = Obj("RestartButton");
            over.mainMenuButton = Obj("MainMenuButton");
            over.nextButton = Obj("NextButton");
            over.loading = Obj("Loading", active: false);
            over.earningTxt = Obj("EarningText").AddComponent<Text>();
            over.timeTxt = Obj("TimeText").AddComponent<Text>();
            over.dialog = Obj("RateUsDialog", active: false);
            // The yes and no buttons are children of the inactive dialog, so they stay inactive in
            // the hierarchy until the dialog is activated.
            over.dialogYesButton = Obj("RateUsYes", over.dialog);
            over.dialogNoButton = Obj("RateUsNo", over.dialog);
            // Brings up the rate-us dialog a little after the outcome.
            Obj("RateUsTimer").AddComponent<TimedObjectActivator>().entries.entries = new[]
            {
                new TimedObjectActivator.Entry { target = over.dialog, action = TimedObjectActivator.Action.Activate, delay = 2 }
            };
        };
    }

    static void GamePlayScene()
    {
        var camera = MainCamera();
        var player = Obj("Player", tag: "Player");
        // The player's damage bar is the Image on a separate DamageBar object.
        player.AddComponent<PlayerScript>().img = Obj("DamageBar").AddComponent<Image>();
        var play = camera.AddComponent<GamePlay>();
        var follow = camera.AddComponent<SmoothFollow>();
        // SmoothFollow's target and damping values are private fields, so they go through Set.
        Set(follow, "target", player.transform);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);
        // The water-drop effect sits on the main camera but starts disabled.
        camera.AddComponent<CameraFilterPack_AAA_WaterDrop>().enabled = false;
        var other = Obj("OtherCamera", tag: "OtherCamera");
        // The second camera starts disabled and follows the player through its public target.
        other.AddComponent<Camera>().enabled = false;
        other.AddComponent<SmoothFollowCSharp>().target = player.transform;

        // Range(1, 5) yields 1 to 5, so five vehicles, Vehicle1 to Vehicle5, are children of
        // Player.
        play.vehicles = Enumerable.Range(1, 5).Select(i => Obj("Vehicle" + i, player)).ToArray();
        play.Levels = new GameObject[StaticVariables.MaxLevels];
        play.Positions = new Transform[StaticVariables.MaxLevels];
        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            // Every level starts inactive, so its points, checkpoints, parking and finish stay out
            // of FindWithTag until the level is activated.
            var level = play.Levels[i] = Obj("Level" + (i + 1), active: false);
            var points = new List<GameObject>();
            // Each level gets two points and two tagged checkpoints, and only the points go to the
            // parking's Points array.
            for (int p = 1; p <= 2; p++)
            {
                points.Add(Obj("Point" + p, level));
                points[p - 1].AddComponent<MeshRenderer>();
                Obj("CheckPoint" + p, level, "CheckPoint").AddComponent<Collider>();
            }
            Obj("Parking", level, "LevelParking").AddComponent<LevelParkings>().Points = points.ToArray();
            var finish = Obj("FinishingPoint", level, "FinishingPoint");
            finish.AddComponent<Collider>();
            // The finish marker is an inactive child of the finishing point.
            Obj("FinishMarker", finish, active: false).AddComponent<Rotating>();
            // Spawn points are roots outside the level, so they stay active; for the third level
            // (i = 2) the spawn is at (100, 0, 10) and turned 60 degrees about y.
            var spawn = Obj("Spawn" + (i + 1)).transform;
            spawn.position = new Vector3(50 * i, 0, 10);
            spawn.rotation = Quaternion.Euler(0, 30 * i, 0);
            play.Positions[i] = spawn;
        }
        // These shared tagged objects are the targets for the program's hit, enter and exit
        // commands.
        Obj("Wall", tag: "Obstacle").AddComponent<Collider>();
        Obj("TrafficCar", tag: "TrafficCar").AddComponent<Collider>();
        Obj("Cave", tag: "Cave").AddComponent<Collider>();

        play.mainCamera = camera;
        play.pauseButton = Obj("PauseButton");
        play.pauseMenu = Obj("PauseMenu", active: false);
        play.TimeText = Obj("TimeText").AddComponent<Text>();
        play.insufficientCash = Obj("InsufficientCash", active: false);
        play.TotalEarnig = Obj("TotalEarning").AddComponent<Text>();
        play.Loading = Obj("Loading", active: false);
        play.Controls = Obj("Controls");
        play.ObjectiveScreen = Obj("ObjectiveScreen", active: false);
        play.objText = Obj("ObjectiveText", play.ObjectiveScreen).AddComponent<Text>();
        play.TractorCameraBtn = Obj("OtherCameraButton");
        // The main-camera button starts hidden while the other-camera button shows.
        play.mainCameraBtn = Obj("MainCameraButton", active: false);
    }

    /// <summary>The camera that AudioScript.Instance finds by name, with its source and clips.</summary>
    static GameObject MainCamera()
    {
        // The MainCamera tag is what lets Camera.main return this camera.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        var audio = camera.AddComponent<AudioScript>();
        // All four source fields share one AudioSource, so every clip plays through the same
        // PlayOneShot.
        audio.audioPlay = audio.audioplaytrain = audio.SuccessClip1 = audio.FailClip1 = camera.AddComponent<AudioSource>();
        // The clips are only named, and the name is what a played sound prints.
        audio.BtnClip = new AudioClip { name = "button" };
        audio.hrnClip = new AudioClip { name = "horn" };
        audio.gear = new AudioClip { name = "gear" };
        audio.SuccessClip = new AudioClip { name = "success" };
        audio.FailClip = new AudioClip { name = "fail" };
        return camera;
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before SetActive, so activeInHierarchy already reflects the parent
        // when the object is activated.
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>Sets a private serialized field, as the scene loader does.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
