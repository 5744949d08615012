/*
 * Drives the game through the Engine class the way a player would, scene by scene, and checks what
 * is left behind in scene objects, audio sources, PlayerPrefs and static fields. Each test steps
 * frames with Engine.Step or Engine.Run instead of waiting for real time, so every delay becomes a
 * frame count at 30 frames a second. Engine state and many game fields are static and outlive a
 * test. The constructor resets the values that tests change, and the Load and Level helpers
 * rebuild the scene a test needs before it acts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine stand-in's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one; tests set
    /// timeScale (pause, tutorial) and quit (quitGame), and leaving them would stall frames or stop
    /// Engine.Run in later tests.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Time.timeScale = 1f;
        Engine.quit = false;
        // Splash is loaded only while no SoundManager instance exists, in practice the first test;
        // later tests reuse the sound objects that survived Engine.Load, which destroys only roots
        // that are not kept.
        if (!SoundManager.instance) Load("splash");
        // Music and sound are switched back on because several tests turn them off and their later
        // checks expect playing sources.
        PlayerPrefs.SetInt("PlayMusic", 1);
        PlayerPrefs.SetInt("PlaySound", 1);
    }

    /// <summary>
    /// One Step after loading runs Awake, Start and Update together, because Step's Start pass
    /// picks up behaviours its Awake pass has just marked awoken.
    /// </summary>
    static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Step(1f / 30f);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Returns the first object of that type, or null when the loaded scene has none.
    /// </summary>
    static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // a level started as level selection starts it, its objective shown after 0.2 s
    static GameManager Level(int level, int truck = 0, bool timed = true)
    {
        // These statics are set before the load because the scene's scripts read them while waking
        // up; TruckSwitchManager.Awake, for one, shows only the child at SELECTED_TRUCK.
        PlayerPositionManager.currentLevel = level;
        TruckSwitchManager.SELECTED_TRUCK = truck;
        TimeManager.canCalculateTime = timed;
        // The timer starts paused, so no time is spent while the objective is on screen.
        TimeManager.isTimerPaused = true;
        Load("gamePlay");
        // 0.3 s rounds to 9 frames, past the 0.2 s (6 frames) before the objective appears.
        Engine.Run(0.3f);
        return Get<GameManager>();
    }

    static AudioSource Source(string name) => Find(name).GetComponent<AudioSource>();

    [Fact]
    public void SplashTurnsSoundOnPlaysMenuMusicAndOpensStartMenu()
    {
        PlayerPrefs.SetInt("PlayMusic", 0);
        SoundManager.instance.StopOtherMusic();
        Load("splash");
        // Reloading splash must not create a second SoundManager, even though one was kept from
        // earlier.
        Assert.Single(Engine.objects.FindAll(g => g.name == "SoundManager"));
        // 3.8 s (114 frames) still shows splash and 0.3 s more (123 frames) shows startMenu, so
        // the switch falls between those two frame counts.
        Engine.Run(3.8f);
        Assert.Equal("splash", Engine.loadedScene);
        Engine.Run(0.3f);
        Assert.Equal("startMenu", Engine.loadedScene);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlaySound"));
        Assert.Equal("menuMusic", Source("MusicSource").clip.name);
        Assert.True(Source("MusicSource").isPlaying);
    }

    [Fact]
    public void StartMenuClicksGoesToShopAndQuits()
    {
        Load("startMenu");
        var menu = Get<SocailManager>();
        // The source is stopped first so that isPlaying afterwards can only come from the click.
        Source("EfxSource").Stop();
        menu.PlayButtonClick();
        Assert.True(Source("EfxSource").isPlaying);
        menu.quitGame();
        Assert.True(Engine.quit);
        menu.gotoLevel("shop");
        // Step does not check quit, unlike Engine.Run, so the frame that finishes the shop load
        // still runs after quitGame.
        Engine.Step(1f / 30f);
        Assert.Equal("shop", Engine.loadedScene);
    }

    [Fact]
    public void ShopShowsVehicleAndChoosingOneOpensLevelSelection()
    {
        Load("shop");
        var shop = Get<SelectionManager>();
        // From vehicle 0 one move right shows set 1 and hides set 0.
        shop.moveRight();
        Assert.True(Find("Vehicle1") && Find("Background1") && Find("Description1"));
        Assert.False(Find("Vehicle0") || Find("Background0") || Find("Description0"));
        shop.vehiclesSelection(2);
        Engine.Step(1f / 30f);
        Assert.Equal(2, TruckSwitchManager.SELECTED_TRUCK);
        Assert.Equal("levelSelection", Engine.loadedScene);
    }

    [Fact]
    public void ShopArrowsWrapAtBothEnds()
    {
        Load("shop");
        var shop = Get<SelectionManager>();
        // Left from vehicle 0 wraps to 3, and right from 3 wraps back to 0.
        shop.moveLeft();
        Assert.True(Find("Vehicle3") && Find("Description3"));
        Assert.False(Find("Vehicle0"));
        shop.moveRight();
        Assert.True(Find("Vehicle0") && Find("Description0"));
        Assert.False(Find("Vehicle3"));
    }

    [Fact]
    public void LevelSelectionShowsLocksAndStarsAndStartsALevel()
    {
        // These prefs are set before the scene loads because lock and star display is decided at
        // scene start; level two is unlocked, "levelThere" is locked and level one has 2 stars.
        PlayerPrefs.SetInt("levelTwo", 1);
        PlayerPrefs.SetInt("levelThere", 0);
        PlayerPrefs.SetInt("levelOneStars", 2);
        Load("levelSelection");
        Assert.True(Find("Level2").GetComponent<Button>().interactable);
        Assert.Null(Find("Level2Lock"));
        Assert.False(Find("Level3").GetComponent<Button>().interactable);
        Assert.NotNull(Find("Level3Lock"));
        Assert.True(Find("Level1Star2") && !Find("Level1Star3"));
        var levels = Get<LevelLockManager>();
        levels.setLevel(1);
        // Passing false is expected to turn off the timer for the level, as the check on
        // canCalculateTime shows.
        levels.StartLevel(false);
        Engine.Step(1f / 30f);
        Assert.Equal("loading", Engine.loadedScene);
        Assert.Equal(1, PlayerPositionManager.currentLevel);
        Assert.False(TimeManager.canCalculateTime);
    }

    [Fact]
    public void LevelSelectionArrowsPageTheLayouts()
    {
        Load("levelSelection");
        var levels = Get<LevelLockManager>();
        Assert.True(Find("Layout0") && Find("RightArrow") && !Find("LeftArrow"));
        levels.RightButtonClicked();
        Assert.True(Find("Layout1") && !Find("Layout0") && Find("RightArrow") && Find("LeftArrow"));
        levels.RightButtonClicked();
        Assert.True(Find("Layout2") && !Find("Layout1") && !Find("RightArrow") && Find("LeftArrow"));
        levels.LeftButtonClicked();
        Assert.True(Find("Layout1") && Find("RightArrow") && Find("LeftArrow"));
        levels.LeftButtonClicked();
        Assert.True(Find("Layout0") && Find("RightArrow") && !Find("LeftArrow"));
    }

    [Fact]
    public void LoadingShowsProgressThenTheLevel()
    {
        // Engine.Load is called directly instead of through the helper, so the slider and text can
        // be checked after exactly one frame.
        Engine.Load("loading");
        var loader = Get<LoadingManager>();
        Engine.Step(1f / 30f);
        Assert.Equal(0.9f, loader.loadingSlider.value);
        Assert.Equal("Almost Ready", loader.loadingText.text);
        Assert.Equal("gamePlay", Engine.loadedScene);
    }

    [Fact]
    public void LevelStartPlacesTheChosenTruckCameraAndObjective()
    {
        var game = Level(3, 2);
        Assert.True(Find("Truck2") && !Find("Truck0") && !Find("Truck1") && !Find("Truck3"));
        Assert.True(Find("LevelItems3") && !Find("LevelItems2"));
        var truck = Find("Truck2").transform;
        Assert.Equal(Find("PlayerPosition3").transform.position, truck.position);
        var camera = Find("Camera").transform;
        Assert.Null(camera.parent);
        // The camera has left the truck and sits at truck position plus offset; moving the truck
        // and stepping checks that this follow runs every frame.
        Assert.Equal(truck.position + game.camManager.offset, camera.position);
        truck.position = new Vector3(7, 0, 7);
        Engine.Step(1f / 30f);
        Assert.Equal(truck.position + game.camManager.offset, camera.position);

        Assert.True(Find("ObjectiveMenu"));
        Assert.True(Source("LevelMusic").isPlaying);
        Assert.False(Source("MusicSource").isPlaying);
        // While the objective shows, the paused timer must not lower maxTime; after readForGame it
        // must.
        float time = TimeManager.maxTime;
        Engine.Run(1f);
        Assert.Equal(time, TimeManager.maxTime);
        Assert.StartsWith("Park the", game.objText.text);
        game.readForGame();
        Engine.Run(1f);
        Assert.True(Find("ControlButtons") && !Find("ObjectiveMenu"));
        Assert.True(TimeManager.maxTime < time);
    }

    [Fact]
    public void LevelOneTutorialHoldsTheGameUntilOk()
    {
        var game = Level(0);
        game.readForGame();
        Assert.True(Find("TutorialControls"));
        // With timeScale 0, Step gives every frame a deltaTime of 0, so coroutines waiting on
        // WaitForSeconds stop until the tutorial is closed.
        Assert.Equal(0f, Time.timeScale);
        game.tutorialOkClick();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownAndTimesUp()
    {
        var game = Level(1);
        game.readForGame();
        Engine.Run(1.5f);
        Assert.Equal("00:01:13", game.mTimeManager.timeText.text);
        // Half a second left and a 0.6 s run (18 frames) take the timer past zero; the completion
        // source is stopped first so its playing proves the time-up sound.
        TimeManager.maxTime = 0.5f;
        Source("LevelCompletionSource").Stop();
        Engine.Run(0.6f);
        Assert.Equal("Time's UP", game.mTimeManager.timeText.text);
        Assert.True(Find("TimesUp"));
        Assert.Equal("levelFailed", Source("LevelCompletionSource").clip.name);
        Assert.True(Source("LevelCompletionSource").isPlaying);
    }

    [Fact]
    public void LevelWithoutTimeHasNoTimerBoxAndNoCountdown()
    {
        var game = Level(1, 0, false);
        game.readForGame();
        float time = TimeManager.maxTime;
        Engine.Run(2f);
        Assert.Null(Find("TimeBox"));
        Assert.Equal(time, TimeManager.maxTime);
    }

    [Fact]
    public void ParkingShowsFireworksStopsTheTruckAndCompletesTheLevel()
    {
        var game = Level(2);
        game.readForGame();
        // Entering the destination trigger is sent as a message, as the example's trigger command
        // does.
        Find("Destination2").SendMessage("OnTriggerEnter", Find("Truck0").GetComponent<Collider>());
        Assert.True(Find("FireWorks2") && Find("DestinationCamera2") && !Find("Camera"));
        Assert.Equal("levelComplete", Source("LevelCompletionSource").clip.name);
        // After 1.1 s the truck is kinematic but the menu is still hidden; it appears only after 6
        // s more.
        Engine.Run(1.1f);
        Assert.True(Find("Truck0").GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Find("LevelCompleteMenu"));
        Engine.Run(6f);
        Assert.True(Find("LevelCompleteMenu"));
    }

    [Fact]
    public void CollisionWithTheDestinationCompletesTheLevelAtOnce()
    {
        Level(2);
        Find("Destination2").SendMessage("OnCollisionEnter", new Collision(Find("Truck0")));
        Assert.True(Find("LevelCompleteMenu"));
        // touching it again pays nothing more
        int cash = PlayerPrefs.GetInt("playerCash");
        Find("Destination2").SendMessage("OnCollisionEnter", new Collision(Find("Truck0")));
        Find("Destination2").SendMessage("OnTriggerEnter", Find("Truck0").GetComponent<Collider>());
        Engine.Run(7.1f);
        Assert.Equal(cash, PlayerPrefs.GetInt("playerCash"));
    }

    [Fact]
    public void LevelCompletePaysCashGivesStarsAndUnlocksTheNext()
    {
        var game = Level(1);
        // Cash starts at 500; the test expects 2500 shown and saved, and then 100 more added by
        // updatePlayerCash.
        GameManager.PLAYER_CASH = 500;
        PlayerPrefs.SetInt("levelThere", 0);
        game.levelComplete();
        Assert.Equal("Cash Earned 2500", game.cashEarn.text);
        Assert.Equal(2500, PlayerPrefs.GetInt("playerCash"));
        Assert.True(Find("Star1") && Find("Star2") && Find("Star3"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelTwoStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelThere"));
        Assert.True(Source("LevelCompletionSource").isPlaying);
        Assert.Equal("levelComplete", Source("LevelCompletionSource").clip.name);
        game.mTimeManager.updatePlayerCash(100);
        Assert.Equal(2600, PlayerPrefs.GetInt("playerCash"));
    }

    /// <summary>
    /// Each row pairs the time left with the star count givingStars must return.
    /// </summary>
    [Theory]
    [InlineData(76f, 3)]
    [InlineData(37.5f, 2)]
    [InlineData(20f, 1)]
    public void StarsFromTheTimeLeft(float timeLeft, int stars)
    {
        var game = Level(1);
        TimeManager.maxTime = timeLeft;
        Assert.Equal(stars, game.mTimeManager.givingStars());
    }

    [Theory]
    [InlineData(0, "levelTwo", "levelOneStars")]
    [InlineData(8, "levelTen", "levelNineStars")]
    [InlineData(9, null, "levelTenStars")]
    public void CompletionUnlocksTheNextLevelAndSavesItsStars(int level, string unlocked, string starsKey)
    {
        // Levels count from 0: level 0 unlocks "levelTwo" and saves "levelOneStars", while level 9
        // unlocks neither of the two keys checked.
        var game = Level(level);
        PlayerPrefs.SetInt(starsKey, 0);
        // Both keys are cleared first so the check sees only what this completion set.
        foreach (var key in new[] { "levelTwo", "levelTen" }) PlayerPrefs.SetInt(key, 0);
        game.levelComplete();
        Assert.Equal(3, PlayerPrefs.GetInt(starsKey));
        foreach (var key in new[] { "levelTwo", "levelTen" })
            Assert.Equal(key == unlocked ? 1 : 0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void AfterALevelNextKeepsTheCashRestartAndMainMenuLoad()
    {
        var game = Level(0);
        // Cash is zeroed again after completion so the 1000 seen after nextLevel comes from
        // nextLevel alone.
        GameManager.PLAYER_CASH = 0;
        game.levelComplete();
        GameManager.PLAYER_CASH = 0;
        game.nextLevel();
        Assert.Equal(1000, GameManager.PLAYER_CASH);
        // The first frame shows the loading scene and the second reaches gamePlay, as in the
        // loading test.
        Engine.Step(1f / 30f);
        Assert.Equal("loading", Engine.loadedScene);
        Engine.Step(1f / 30f);
        // The old GameManager belonged to the destroyed scene, so the new one is fetched.
        game = Get<GameManager>();
        Engine.Run(0.3f);
        game.levelComplete();
        Assert.Equal("Cash Earned 3000", game.cashEarn.text);
        game.restartGame();
        Engine.Step(1f / 30f);
        Assert.Equal("loading", Engine.loadedScene);
        Level(1).backToMain();
        Engine.Step(1f / 30f);
        Assert.Equal("startMenu", Engine.loadedScene);
    }

    [Fact]
    public void PauseResumeFailAndOpponentWon()
    {
        var game = Level(1);
        game.readForGame();
        game.pauseGame();
        Assert.True(Find("PauseMenu") && TimeManager.isTimerPaused);
        // Pause is expected to slow time to 0.1 rather than stop it.
        Assert.Equal(0.1f, Time.timeScale);
        game.resumeGame();
        Assert.True(!Find("PauseMenu") && !TimeManager.isTimerPaused);
        Assert.Equal(1f, Time.timeScale);
        game.oppnentWon();
        Assert.Equal(0.3f, Time.timeScale);
        game.levelFailed();
        Assert.True(Find("LevelFailedMenu"));
        Assert.Equal("levelFailed", Source("LevelCompletionSource").clip.name);
        game.levelComplete();
        // After completion, oppnentWon must leave the time scale at 1.
        Time.timeScale = 1f;
        game.oppnentWon();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsTurnMusicAndSoundOnAndOff()
    {
        var game = Level(1);
        game.EnableMusic(false);
        Assert.True(Source("LevelMusic").mute);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayMusic"));
        game.EnableMusic(true);
        Assert.True(Source("LevelMusic").isPlaying && !Source("LevelMusic").mute);
        Assert.False(Source("MusicSource").isPlaying);
        game.EnableSound(false);
        Assert.Equal(0, PlayerPrefs.GetInt("PlaySound"));
        // Stopping the source first makes isPlaying after each click show whether that click
        // played a sound.
        Source("EfxSource").Stop();
        game.PlayButtonClickSound();
        Assert.False(Source("EfxSource").isPlaying);
        game.EnableSound(true);
        game.PlayButtonClickSound();
        Assert.True(Source("EfxSource").isPlaying);
    }

    [Fact]
    public void NextObjectiveTypesACongratulation()
    {
        var game = Level(1);
        game.EnableNextObjective();
        // 8 s is 240 frames, enough for the congratulation text to be fully typed.
        Engine.Run(8f);
        Assert.True(Find("NextWayPoint"));
        Assert.Contains(game.nextObjectiveText.text, new[] { "Well parked", "Great driving", "Nice work" }
            .Select(c => c + " , go to next parking place by following the arrow"));
    }

    [Fact]
    public void SuspensionFollowsItsWheel()
    {
        Level(1);
        Find("Wheel0").transform.localPosition = new Vector3(1, 2, 0);
        Engine.Step(1f / 30f);
        // Raising the wheel to y 2 must put its suspension at 2.32, compared to 4 decimal places.
        Assert.Equal(2.32f, Find("Suspension0").transform.localPosition.y, 4);
    }

    [Fact]
    public void OnlyOneMusicManagerIsKept()
    {
        var second = new GameObject("SecondMusic");
        second.AddComponent<MusicManager>();
        Engine.Step(1f / 30f);
        // A destroyed Unity object converts to false, so this asserts the second MusicManager
        // removed its own object in its first frame.
        Assert.False(second);
        Assert.True(MusicManager.instance);
    }

    [Fact]
    public void SceneNotInTheBuildListIsLoggedAndNothingLoads()
    {
        Load("startMenu");
        var log = new StringWriter();
        var output = Console.Out;
        Console.SetOut(log);
        Application.LoadLevel("nowhere");
        Engine.Step(1f / 30f);
        // Output is restored before asserting so a failed assertion does not leave the console
        // redirected.
        Console.SetOut(output);
        Assert.Contains("nowhere", log.ToString());
        // Engine.Load logs the missing scene and returns before destroying anything, so the start
        // menu and its SocailManager remain.
        Assert.Equal("startMenu", Engine.loadedScene);
        Assert.True(Get<SocailManager>());
    }
}
