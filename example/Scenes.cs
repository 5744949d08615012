// The game's scenes, built in code as Unity's scene files and Inspector would hold them,
// and put in the engine stand-in's build list. Art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

    public static void Register()
    {
        // Each entry maps a scene name to the method that builds it; Register must run before the
        // first Engine.Load, which otherwise finds no scene and only logs an error.
        Engine.scenes["splash"] = splash;
        // The start menu scene is a single object holding a SocailManager, with no fields filled
        // in.
        Engine.scenes["startMenu"] = () => Make<SocailManager>("SocailManager");
        Engine.scenes["shop"] = shop;
        Engine.scenes["levelSelection"] = levelSelection;
        Engine.scenes["loading"] = loading;
        Engine.scenes["gamePlay"] = gamePlay;
    }

    /// <summary>
    /// Parenting comes before SetActive, and an object made inactive stays in Engine.objects, where
    /// GameObject.Find and FindObjectOfType skip it until it is active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Setting transform.parent keeps the world position, so a new object, which starts at the
        // origin, gets a localPosition opposite to its parent's: under a parent at (110, 0, 50) it
        // gets (-110, 0, -50) and stays at the origin.
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The component's fields can be filled right after this returns, because Engine.Step calls
    /// Awake and Start only on the next frame.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    //the SoundManager and the ads stay across scenes
    static void splash()
    {
        Make<SplashManager>("SplashManager");
        // The sources are children of the SoundManager object, so they survive a load along with
        // it once its Awake keeps it, since Engine.Load destroys only root objects that are not
        // kept.
        var sound = Make<SoundManager>("SoundManager");
        sound.gameObject.AddComponent<MusicManager>();
        sound.musicSource = Make<AudioSource>("MusicSource", sound.gameObject);
        sound.efxSource = Make<AudioSource>("EfxSource", sound.gameObject);
        sound.levelCompletionSource = Make<AudioSource>("LevelCompletionSource", sound.gameObject);
        sound.menuMusic = Clip("menuMusic");
        sound.buttonClick = Clip("buttonClick");
        // Kaizen is kept as soon as it is built, while the SoundManager keeps itself only when its
        // Awake runs.
        Object.DontDestroyOnLoad(Make<Kaizen>("Kaizen"));
    }

    static void shop()
    {
        var selection = Make<SelectionManager>("SelectionManager");
        // The three arrays run in parallel by truck index, and only index 0 starts active.
        selection.vehicles = new GameObject[4];
        selection.backGrounds = new GameObject[4];
        selection.descriptions = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            selection.vehicles[i] = Make("Vehicle" + i, null, i == 0);
            selection.backGrounds[i] = Make("Background" + i, null, i == 0);
            selection.descriptions[i] = Label("Description" + i, null, "Truck " + i).gameObject;
            // Label takes no active flag, so each description is turned off afterwards, leaving
            // Description0 visible.
            selection.descriptions[i].SetActive(i == 0);
        }
        selection.levelName = "levelSelection";
    }

    //3 layouts of levels; each level button holds its label, its lock icon and its 3 stars
    static void levelSelection()
    {
        var locks = Make<LevelLockManager>("LevelLockManager");
        locks.levelsParent = Make("LevelsParent");
        locks.rightButton = Make("RightArrow");
        locks.leftButton = Make("LeftArrow");
        // Buttons hold levels 2 to 10 only, at index level - 2; level 1 has no lock and goes in
        // firstLevel.
        locks.buttons = new GameObject[9];
        var stars = new GameObject[10][];
        for (int level = 1; level <= 10; level++)
        {
            // Four levels share a layout: 1 to 4 go to Layout0, 5 to 8 to Layout1, 9 and 10 to
            // Layout2. For level 6, (6 - 1) / 4 is 1 and (6 - 1) % 4 is 1, so no layout is made
            // and the button goes under Layout1, made at level 5.
            int layout = (level - 1) / 4;
            if ((level - 1) % 4 == 0) Make("Layout" + layout, locks.levelsParent, layout == 0);
            // GetChild(layout) finds the right layout because layouts are the only direct children
            // of LevelsParent and are made in order; buttons sit one level deeper.
            var button = Make<Button>("Level" + level, locks.levelsParent.transform.GetChild(layout).gameObject).gameObject;
            Label("Level" + level + "Label", button, "" + level);
            if (level > 1)
            {
                Make("Level" + level + "Lock", button);
                locks.buttons[level - 2] = button;
            }
            else
            {
                locks.firstLevel = button;
            }
            stars[level - 1] = new GameObject[3];
            // Every star starts hidden.
            for (int i = 0; i < 3; i++) stars[level - 1][i] = Make("Level" + level + "Star" + (i + 1), button, false);
        }
        locks.OnStarsLevelOne = stars[0];
        locks.OnStarsLevelTwo = stars[1];
        locks.OnStarsLevelThree = stars[2];
        locks.OnStarsLevelFour = stars[3];
        locks.OnStarsLevelFive = stars[4];
        locks.OnStarsLevelSix = stars[5];
        locks.OnStarsLevelSeven = stars[6];
        locks.OnStarsLevelEight = stars[7];
        locks.OnStarsLevelNine = stars[8];
        locks.OnStarsLevelTen = stars[9];
    }

    static void loading()
    {
        var loader = Make<LoadingManager>("LoadingManager");
        loader.loadingText = Label("LoadingText", loader.gameObject, "Loading");
        loader.loadingSlider = Make<Slider>("LoadingSlider", loader.gameObject);
        loader.LevelName = "gamePlay";
    }

    static void gamePlay()
    {
        // Level i + 1 gets 60 + 15 * i as its time, so 60 for the first level and 195 for the
        // tenth, and an objective naming parking place i + 1.
        var cymeVo = new CymeVoStudio { name = "CymeVoStudio", levelTimes = new int[10], levelObjectives = new string[10] };
        for (int i = 0; i < 10; i++)
        {
            cymeVo.levelTimes[i] = 60 + 15 * i;
            cymeVo.levelObjectives[i] = "Park the truck at parking place " + (i + 1);
        }

        var game = Make<GameManager>("GameManager");
        var timer = Make<TimeManager>("TimeManager");
        var positions = Make<PlayerPositionManager>("PlayerPositionManager");

        //the player holder and its 4 trucks; the camera sits under the first one
        var holder = Make<TruckSwitchManager>("PlayerHolder").gameObject;
        for (int i = 0; i < 4; i++)
        {
            var truck = Make("Truck" + i, holder);
            // Each truck carries the Player tag that every destination below is given to match.
            truck.tag = "Player";
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<Collider>();
            var wheel = Make("Wheel" + i, truck);
            wheel.transform.localPosition = new Vector3(1, 0.5f, 0);
            Make<CymeVoeSuspension>("Suspension" + i, truck).wheel = wheel;
        }
        // GetChild(0) is Truck0, so the camera hangs under it and is active in the hierarchy only
        // while Truck0 is, unless SetCameraParentToNull lifts it out.
        var camera = Make<CameraManager>("Camera", holder.transform.GetChild(0).gameObject);
        camera.playerHolder = holder;
        camera.offset = new Vector3(0, 5, -10);

        //10 levels, each with its destination, and a start position for each
        positions.levelItems = new GameObject[10];
        positions.playerPositions = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            positions.levelItems[i] = Make("LevelItems" + i);
            var destination = Make<DestinationManager>("Destination" + i, positions.levelItems[i]);
            // Level i's destination is at (100 + 10i, 0, 50) and its start position at (10i, 0, 20
            // + i); for i = 2 these are (120, 0, 50) and (20, 0, 22).
            destination.transform.position = new Vector3(100 + 10 * i, 0, 50);
            destination.Tag = "Player";
            // Made after the destination was moved, so by the parent rule in Make the fireworks
            // and the destination camera stay at the world origin, not at the destination.
            destination.fireWorks = Make("FireWorks" + i, destination.gameObject);
            destination.DestinationCamra = Make("DestinationCamera" + i, destination.gameObject);
            destination.carCamra = camera.gameObject;
            positions.playerPositions[i] = Make("PlayerPosition" + i);
            positions.playerPositions[i].transform.position = new Vector3(10 * i, 0, 20 + i);
        }
        positions.camManager = camera;
        positions.mGameManager = game;
        positions.playerHolder = holder;
        positions.blockOut = Make("BlockOut");

        timer.mCymeVo = cymeVo;
        timer.mGameManager = game;
        timer.timeBox = Make("TimeBox");
        timer.timeText = Label("TimeText", timer.timeBox);

        game.mCymeVo = cymeVo;
        game.camManager = camera;
        game.mTimeManager = timer;
        game.mPlayerPosManager = positions;
        // This source belongs to the gamePlay scene, apart from the SoundManager's sources, so it
        // is destroyed with the scene.
        game.mAudioSource = Make<AudioSource>("LevelMusic");
        game.bgMusic = Clip("levelMusic");
        game.levelCompleteSound = Clip("levelComplete");
        game.levelFailedSound = Clip("levelFailed");
        game.controlButtons = Make("ControlButtons");
        // Only the tutorial controls and the next waypoint panel start hidden; the other menus
        // start active.
        game.tutorialControls = Make("TutorialControls", null, false);
        game.pauseMenu = Make("PauseMenu");
        game.levelFailedMenu = Make("LevelFailedMenu");
        game.timesUp = Make("TimesUp");
        game.objectiveMenu = Make("ObjectiveMenu");
        game.objText = Label("ObjectiveText", game.objectiveMenu);
        game.levelCompleteMenu = Make("LevelCompleteMenu");
        game.cashEarn = Label("CashEarned", game.levelCompleteMenu);
        game.onStars = new GameObject[3];
        for (int i = 0; i < 3; i++) game.onStars[i] = Make("Star" + (i + 1), game.levelCompleteMenu);
        game.nextWayPointObjective = Make("NextWayPoint", null, false);
        game.nextObjectiveText = Label("NextObjectiveText", game.nextWayPointObjective);
        game.congratText = new[] { "Well parked", "Great driving", "Nice work" };
    }
}
