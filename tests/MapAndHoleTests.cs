/*
 * Runs the game's map and hole features end to end by feeding typed commands (tap, wait, type,
 * mouse, key, show) to Commands.Execute and checking scenes, shown objects, component values and
 * PlayerPrefs afterwards. Most tests call Menu to start a fresh player and seed prefs, then Play
 * to reach a hole, then Shoot or direct calls, with the ball, camera and store read back through
 * static instances. PlayerPrefs and those statics carry over between steps within a test, so step
 * order matters. The shared "engine" collection keeps xUnit from running these tests in parallel
 * with each other.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 18-28 (the map, a hole and its pieces) through the host's scenes and the commands a player types.
[Collection("engine")]
public class MapAndHoleTests
{
    /// <summary>
    /// Executes each line in order and joins the outputs with no separator, so a single refused tap
    /// yields exactly its own "... is not interactable\n" text for Assert.Equal.
    /// </summary>
    static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Execute));
    /// <summary>
    /// Takes the first object with that name, or null when none exists, so a duplicated name
    /// resolves to whichever comes first in AllObjects.
    /// </summary>
    static GameObject Obj(string name) => EngineHost.AllObjects.FirstOrDefault(o => o.name == name);
    /// <summary>
    /// False both for a missing object and for one hidden by itself or any inactive parent.
    /// </summary>
    static bool Shown(string name) => Obj(name) is GameObject o && o.activeInHierarchy;
    /// <summary>
    /// These properties are read again on every access, so after a scene reload they return the
    /// current ball, camera and scene rather than stale ones.
    /// </summary>
    static BallBehaviour Ball => BallsManager.MyBall;
    static CameraManager Cam => CameraManager.Instance;
    static string SceneName => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    // A new player named at first run, at the main menu; prefs set as earlier play left them.
    static void Menu(params (string key, int value)[] prefs)
    {
        // Starts the game as a first run, names the player and waits on the main menu.
        Game.Start();
        Run("wait 3", "type NameInput Tester", "tap ConfirmButton", "wait 4");
        // Prefs are written only after the menu is up, so these values are the ones in force when
        // Play opens the map.
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
    }

    // From the menu: the course's map, then the level's load screen and its hole.
    static string Play(string course = "LevelOne", int level = 1) =>
        Run("tap PlayButton", $"tap {course} LoadLevel", "wait 0.5", $"tap Level{level}", "tap PlayButton", "wait 0.5");

    // Two taps on the hit button, the second after `hold` seconds of power bar (9 a second up to 18).
    static string Shoot(float hold, float roll = 6) => Run("tap HitButton", $"wait {hold}", "tap HitButton", $"wait {roll}");

    /// <summary>
    /// The key is course, level padded to three digits, then StarsCount: ("LevelOne", 1) reads
    /// "LevelOne.001.StarsCount", and an unset key gives "0".
    /// </summary>
    static string Stars(string course, int n) => PlayerPrefs.GetInt($"{course}.{n:000}.StarsCount").ToString();

    [Fact]
    public void Job18_Map_StarsLocksAndTheLoadScreen()
    {
        // Two stars on level 1 open level 2 and leave level 3 locked; skin 4 and pointer 1 show up
        // later as BallImage4 and LaserImage1.
        Menu(("LevelOne.001.StarsCount", 2), ("v1ballskin", 4), ("v1aimpointer", 1));
        // The show dump lists one star image per earned star, so two stars yield Star2 and no
        // Star3.
        var shown = Run("tap PlayButton", "tap LevelOne LoadLevel", "wait 0.5", "show");
        Assert.Contains("Level1Star2: *", shown);
        Assert.DoesNotContain("Level1Star3", shown);
        Assert.Equal("LevelOne is not interactable\n", Run("tap LevelOne"));
        Assert.Equal("JellyButtonIdle", Obj("Level2").GetComponent<Animator>().runtimeAnimatorController.name);
        // A locked level opens the locked window instead of the load screen.
        Run("tap Level3");
        Assert.True(Shown("LockedWindow"));
        Assert.False(Shown("LoadScreen"));

        // Tapping an open level records its hole path, its number and the map page before the load
        // screen appears.
        Run("tap LockedClose", "tap Level2");
        Assert.Equal("Holes/One2", PlayerPrefs.GetString("levelSend"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelInt"));
        Assert.True(PlayerPrefs.HasKey("LevelOneMapPage"));
        Assert.Contains("LevelNumber: Level 2\nLevelName: Course Play", Run("show"));
        Assert.True(Shown("BallImage4") && Shown("LaserImage1") && Shown("LevelLeaderboardWindow"));
        Run("tap PlayButton", "wait 0.1");
        Assert.Equal("GamePlay", SceneName);

        // No lives left: the level's tap opens the lives shop instead.
        PlayerPrefs.SetInt("Lives", 0);
        // With Lives at 0, the same tap that would open the load screen opens the shop on its
        // lives tab.
        Run("tap QuitButton", "wait 0.5", "tap PlayButton", "tap LevelTwo LoadLevel", "wait 0.5", "tap Level1");
        Assert.False(Shown("LoadScreen"));
        Assert.True(Shown("ShopWindow") && Shown("LivesTab"));
    }

    [Fact]
    public void Job19_LevelLeaderboard_FriendsStrokesWhenLoggedIn_ElseInvites()
    {
        // A random temp file stands in as the shared server store for both game runs below.
        var server = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        try
        {
            // The finally block restores the account name even if this first run throws, so the
            // second run plays as Sam.
            Facebook.Unity.LocalAccount.Name = "Ann Birdie"; // a friend's device on the same title: 2 strokes on level 1
            Game.Start(null, server);
            Run("wait 3", "tap FacebookButton", "wait 0.2", "tap OkButton", "wait 3");
            // Posts the friend's 2-stroke score for level 1 before the run is replaced.
            PlayFabManager.instance.UpdateLevelLeaderboard("LevelOne_1", 2, 9);
            Run("wait 0.1");
        }
        finally { Facebook.Unity.LocalAccount.Name = "Sam Putter"; }
        // The server file is deleted right after the second run starts on it, so a later test does
        // not reuse it.
        Game.Start(null, server);
        System.IO.File.Delete(server);
        Run("wait 3", "type NameInput Tester", "tap ConfirmButton", "wait 4", "tap PlayButton", "tap LevelOne LoadLevel", "wait 0.5", "tap Level1");
        Assert.Contains("Invite1Text: Invite", Run("show"));     // not logged in to Facebook: invites
        Run("tap Invite1", "wait 0.5", "tap OkButton", "wait 1", "tap Level1", "tap PlayButton", "wait 0.5"); // signed in, the map reloads
        Assert.True(FacebookController.Instance.IsLoggedIn);
        Shoot(1);
        var board = Run("show");
        // After one stroke, the player's 1 is listed above the friend's 2, and once the player is
        // logged in no invite slots remain.
        Assert.Contains("Strokes1: Strokes: 1\nFriendName1: Sam\nStrokes2: Strokes: 2\nFriendName2: Ann", board);
        Assert.DoesNotContain("Invite1Text", board);

        // Opening level 2's load screen and closing it, then tapping level 1, must still show
        // level 1's scored board.
        Run("tap NextButton", "wait 0.5", "tap Level2", "wait 0.5", "tap LoadScreenClose", "tap Level1", "wait 0.5");
        board = Run("show");                                   // after an unscored level's invites
        Assert.Contains("Strokes1: Strokes: 1", board);        // the map's board for that level
        Assert.DoesNotContain("Invite1Text", board);
    }

    [Fact]
    public void Job20_LevelLoad_HoleBallOfTheSkinAndFollowingCamera()
    {
        // Skin 3 and pointer 2 should load the ice ball and the violet laser, with no arrow.
        Menu(("v1ballskin", 3), ("v1aimpointer", 2));
        Play("LevelOne", 1);
        Assert.Equal("One1", Level.Instance.levName);
        Assert.Equal("Ball_ice(Clone)", Ball.name);
        // The ball starts at the hole's origin, resting 0.35 up, with the camera holder on it
        // facing +z.
        Assert.Equal(new Vector3(0, 0.35f, 0), Ball.transform.position);
        Assert.True(Shown("LaserViolet") && !Shown("Arrow"));
        Assert.Same(Ball.transform, Obj("AimCam").GetComponent<CameraTargetControl>().VirtualCameraBase.Follow);
        Assert.Equal(Ball.transform.position, Obj("CameraHolder").transform.position);
        Assert.Equal(new Vector3(0, 0, 1), Cam.lookDirection, new VecEq());
    }

    [Fact]
    public void Job21_Shot_PowerBarThenShot_StopsAndTheCameraTurnsToTheHole()
    {
        Menu(("LevelOne.001.StarsCount", 1));
        Play("LevelOne", 2);                                   // cup at (1.5, 5), off to the right
        // After half a second of the bar at 9 a second, power is 4.5.
        Run("tap HitButton", "wait 0.5");
        Assert.Contains("gui: [texture PowerBar5]", Run("show"));
        Run("tap HitButton", "wait 0.5");
        Assert.Equal(1, BallBehaviour.noOfHits);
        // The second tap fires the shot, and the hit button stays disabled until the ball stops.
        Assert.Equal("HitButton is not interactable\n", Run("tap HitButton"));
        Assert.True(Shown("SpeedBooster") && !Shown("ChipBooster"));
        Run("wait 5");
        Assert.False(Ball.isShot);
        // The expected look direction is the flattened, normalized vector from the ball to the
        // cup.
        var toHole = Vector3.Normalize(Vector3.Scale(Object.FindObjectOfType<TriggerControl>().transform.position - Ball.transform.position, new Vector3(1, 0, 1)));
        Assert.Equal(toHole, Cam.lookDirection, new VecEq());
        Assert.InRange(Ball.transform.position.z, 2.5f, 3.5f);  // power 4.5 rolls 3 of the 5.

        // Chip shot: the chip booster, then the chip button twice: one booster spent, the ball lifts and lands.
        Run("tap ChipBooster", "tap ChipButton", "wait 1", "tap ChipButton", "wait 0.3");
        // Boosters start at 10, as the finish panel in Job23 shows, so one chip leaves 9.
        Assert.Equal(9, StoreManager.instance.Boosters);
        Assert.True(Ball.transform.position.y > 0.6f);
        Run("wait 6");
        // Compared to three decimals, so small float drift at rest still passes.
        Assert.Equal(0.35f, Ball.transform.position.y, 3);      // back at rest on the ground
        Assert.False(Ball.isShot);
    }

    [Fact]
    public void Job22_Aim_DragTurnsTheCamera_ArrowAndLaserFollow()
    {
        Menu(("LevelOne.001.StarsCount", 1), ("v1aimpointer", 1));
        Play("LevelOne", 2);                                   // cup at (1.5, 5): 16.7 degrees right
        // Drags 162 pixels left from the screen centre and holds for 0.7 seconds to turn the aim
        // toward the cup.
        Run("mouse 540 960 down", "mouse 378 960 hold", "wait 0.7", "mouse 378 960 up", "wait 0.2");
        Assert.Equal(196.67f, Obj("CameraHolder").transform.eulerAngles.y, 1);
        // The arrow sits 0.64 ahead of the ball along the look direction and 0.21 above it.
        Assert.Equal(Ball.transform.position + Cam.lookDirection * 0.64f + new Vector3(0, 0.21f, 0), Obj("BallArrow").transform.position, new VecEq());
        var cup = Object.FindObjectOfType<TriggerControl>().transform.position;
        Assert.InRange((Obj("LaserBlueEnd").transform.position - cup).magnitude, 0, 0.4f);  // the laser ends on the cup
        // One second of power (9) from this aim holes the ball.
        Shoot(1);
        Assert.True(Shown("FinishPanel"));
    }

    [Fact]
    public void Job23_Holing_StarsAgainstPar_SavedAndCredited()
    {
        Menu();
        Play();
        Shoot(1);
        // One shot on par 3 earns 3 stars, so the total is 100 + 3 = 103.
        Assert.Contains("FinishShots: 1\nTotalStars: 103\nBoosters: 10\nEarned: 3\nFinishPar: 3", Run("show"));
        Assert.True(Shown("FinishStar3"));
        Assert.Equal("3", Stars("LevelOne", 1));
        Assert.Equal(103, PlayerPrefs.GetInt("Stars"));
    }

    [Fact]
    public void Job24_AfterTheHole_NextRetrySkipMenuEscape_NoLivesGoesToTheShop()
    {
        Menu();
        Play();
        Shoot(1);
        // Leaving via Next counts one more level toward the interstitial counter.
        Run("tap NextButton", "wait 0.1");
        Assert.Equal("Map1", SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("cbAdTrigger"));
        Run("tap Level1", "tap PlayButton", "wait 0.5", "key Escape", "wait 0.2");
        Assert.Equal("Map1", SceneName);
        // A restart mid-hole takes one life (4 left) and quitting another (3 left).
        Run("tap Level2", "tap PlayButton", "wait 0.5", "tap RestartButton", "wait 0.2");  // restart mid-hole costs a life
        Assert.Equal(4, PlayerPrefs.GetInt("Lives"));
        Assert.Equal("GamePlay", SceneName);
        Run("tap QuitButton", "wait 0.2");
        Assert.Equal("MainMenu", SceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("Lives"));

        Play("LevelTwo", 1);
        // Half a second of power does not hole this par-2 level, which fails it.
        Shoot(0.5f);                                           // par 2: failed
        Run("tap SkipButton", "wait 0.2");                     // skipped with one star
        Assert.Equal("Map1", SceneName);
        Assert.Equal("1", Stars("LevelTwo", 1));
        // With one life, failing again leaves none, so Retry opens the lives shop while still in
        // the gameplay scene.
        PlayerPrefs.SetInt("Lives", 1);
        Run("tap Level2", "tap PlayButton", "wait 0.5");
        Shoot(0.5f);                                           // the last life lost
        Run("tap FailRetry", "wait 0.2");
        Assert.Equal("GamePlay", SceneName);
        Assert.True(Shown("ShopWindow") && Shown("LivesTab"));
        Run("tap FailMenu", "wait 0.2");
        Assert.Equal("MainMenu", SceneName);
    }

    [Fact]
    public void Job25_Boosters_RestartSpeedStop_NoneLeftOpensTheStore()
    {
        Menu();
        Play();
        // Before a shot, only chip and restart are offered; speed and stop appear only while the
        // ball rolls.
        Assert.True(Shown("ChipBooster") && Shown("RestartBooster") && !Shown("SpeedBooster"));
        Shoot(0.5f);                                           // stops short at z 3
        Run("tap RestartBooster");
        Assert.Equal(new Vector3(0, 0.35f, 0), Ball.transform.position);
        // Restart puts the ball back at the start and clears the hit count.
        Assert.Equal(0, BallBehaviour.noOfHits);
        Run("tap HitButton", "wait 0.5", "tap HitButton", "wait 0.5");
        Assert.True(!Shown("RestartBooster") && Shown("SpeedBooster") && Shown("StopBooster"));
        var speed = Ball.cachedRigidbody.velocity.magnitude;
        Run("tap SpeedBooster");
        // Speed must add more than 2.5 to the ball's current speed.
        Assert.True(Ball.cachedRigidbody.velocity.magnitude > speed + 2.5f);
        Run("tap StopBooster");
        Assert.False(Ball.isShot);
        Assert.True(Shown("RestartBooster") && !Shown("SpeedBooster"));
        // Restart, speed and stop each cost one of the 10 boosters: 10 - 3 = 7.
        Assert.Equal(7, StoreManager.instance.Boosters);

        // With no boosters, chip shows an "Out of Boosters" popup, keeps the chip button off, and
        // after a second replaces the popup with the booster shop.
        PlayerPrefs.SetInt("Boosters", 0);
        Run("tap ChipBooster");
        Assert.Contains("PopUpTitle: Out of Boosters", Run("show"));
        Assert.Equal("ChipButton is not interactable\n", Run("tap ChipButton"));  // no chip face without the booster
        Run("wait 1");
        Assert.True(Shown("ShopWindow") && Shown("BoosterTab") && !Shown("PopUpWindow"));
    }

    [Fact]
    public void Job26_CoursePieces_OutOfBoundsTeleporterJumpPointerZoneRotators()
    {
        Menu(("LevelOne.001.StarsCount", 1), ("LevelOne.002.StarsCount", 1), ("LevelThree.001.StarsCount", 1), ("LevelFour.002.StarsCount", 1));
        Play("LevelOne", 1);
        // A 324-pixel drag left aims well off the fairway.
        Run("mouse 540 960 down", "mouse 216 960 hold", "wait 0.5", "mouse 216 960 up", "wait 0.2");
        var aim = Obj("CameraHolder").transform.eulerAngles;
        Shoot(1, 2);                                           // far off to the side: out of bounds
        // Going out of bounds returns the ball to the start while keeping the aim it was shot
        // with.
        Assert.Equal(new Vector3(0, 0.35f, 0), Ball.transform.position);
        Assert.Equal(aim, Obj("CameraHolder").transform.eulerAngles, new VecEq());

        Run("tap QuitButton", "wait 0.2");
        Play("LevelOne", 3);                                   // teleporter at z 3 to z 8, jump pad at z 10, cup at 12
        // A 1.2-second hold with only 0.8 seconds of roll is checked right after the teleport,
        // before the jump pad.
        Shoot(1.2f, 0.8f);
        Assert.True(Ball.transform.position.z > 8);
        Run("wait 0.4");
        Assert.True(Ball.transform.position.y > 0.6f);         // lifted by the jump pad
        Run("wait 3");
        Assert.True(Shown("FinishPanel"));
        Assert.Equal(0.35f, Ball.transform.position.y, 3);     // landed

        Run("tap FinishMenu", "wait 0.2");
        Play("LevelOne", 2);
        var windmill = Obj("Windmill").transform.eulerAngles.z;
        Run("wait 0.5");
        // The windmill should turn 45 degrees in half a second; the modulo matches eulerAngles,
        // which wrap into 0 to 360.
        Assert.Equal((windmill + 45) % 360, Obj("Windmill").transform.eulerAngles.z, 1);
        Run("tap QuitButton", "wait 0.2");
        Play("LevelFour", 3);
        // A level with RotateTo switches to landscape, and its sign faces the main camera.
        Assert.Equal(1920, Screen.width);                      // RotateTo turned the screen to landscape
        Assert.Equal(-Camera.main.transform.forward, Obj("Sign").transform.forward, new VecEq());

        Run("tap QuitButton", "wait 0.2");
        Play("LevelThree", 2);                                 // a pointer zone at z 2 to 3 points at a marker
        // Stopping in the pointer zone turns the camera toward the marker on the flat plane.
        Shoot(0.7f);
        var marker = Obj("Marker").transform.position - Ball.transform.position;
        Assert.Equal(Vector3.Normalize(new Vector3(marker.x, 0, marker.z)), Cam.lookDirection, new VecEq());
    }

    [Fact]
    public void Job27_Cameras_ZoneFollowBlendsCinemaSettingAndBirdsEye()
    {
        Menu();
        Play("LevelThree", 1);
        var brain = Object.FindObjectOfType<Cinemachine.CinemachineBrain>();
        // A custom blend targets ZoneCam1, and other switches use the 0.5-second default.
        Assert.Contains(brain.m_CustomBlends.m_CustomBlends, b => b.m_To == "ZoneCam1");
        Assert.Equal(0.5f, brain.m_DefaultBlend.m_Time);
        Run("tap HitButton", "wait 1", "tap HitButton", "wait 0.5");
        Assert.True(Shown("FollowCameraGroup") && Shown("ZoneCam1"));
        Assert.Equal("ZoneCam1", brain.ActiveVirtualCamera.name);
        Run("wait 6");
        // Once the ball has stopped, neither the zone camera nor the follow group stays shown.
        Assert.False(Shown("ZoneCam1") || Shown("FollowCameraGroup"));

        // The birds-eye button toggles BirdCam on and the bottom panel off, and a second tap
        // reverses both.
        Run("tap BirdsEyeButton", "wait 0.1");
        Assert.True(Shown("BirdCam") && !Shown("BottomPanel"));
        Assert.Equal("BirdCam", brain.ActiveVirtualCamera.name);
        Run("tap BirdsEyeButton");
        Assert.True(!Shown("BirdCam") && Shown("BottomPanel"));

        // Cinema camera off: no zone camera takes over.
        PlayerPrefs.SetInt("CinemaVal", 2);
        Run("tap RestartButton", "wait 0.5", "tap HitButton", "wait 1", "tap HitButton", "wait 0.5");
        Assert.True(Shown("FollowCameraGroup") && !Shown("ZoneCam1"));
    }

    [Fact]
    public void Job28_TutorialsOnce_UpdateNotice_FpsOverlay_TargetByTap()
    {
        Menu();
        Play();
        Assert.Contains("gui: One1", Run("show"));             // the FPS overlay names the hole
        Assert.True(Shown("HoleTutorialContent") && Shown("FirstTutorialContent"));
        // Dismissing both tutorials and restarting keeps them hidden and brings up the update
        // notice once.
        Run("tap HoleTutorialOk", "tap FirstTutorialOk", "tap RestartButton", "wait 0.5");
        Assert.False(Shown("HoleTutorial") || Shown("FirstTutorial"));
        Assert.Contains("PopUpTitle: New Update?", Run("show"));
        Run("tap OkButton", "tap RestartButton", "wait 0.5");
        // After a second restart the tutorial flag reads 3, and neither the tutorial nor the popup
        // returns.
        Assert.Equal(3, PlayerPrefs.GetInt("tutOver"));
        Assert.False(Shown("FirstTutorial") || Shown("PopUpWindow"));

        // In birds-eye, a press at the screen centre moves the bird target to the spot under it,
        // and BirdCam looks at that target.
        Run("tap BirdsEyeButton", "wait 0.1", "mouse 540 960 down", "wait 0.1");
        Assert.Equal(new Vector3(0, 1.75f, 5), Obj("BirdTarget").transform.position, new VecEq());
        Assert.Same(Obj("BirdTarget").transform, Obj("BirdCam").GetComponent<CameraTargetControl>().VirtualCameraBase.LookAt);
    }

    // The rules the jobs rest on.

    [Fact]
    public void Rules_StarsAgainstPar_BestKept_AndThePar2StopRule()
    {
        Menu(("LevelTwo.001.StarsCount", 1));
        Play();                                                // par 3
        // On par 3, three hits earn 2 stars, four earn 1, and five (par + 2) fail, so no finish
        // panel shows.
        foreach (var (hits, earned) in new[] { (3, "2"), (4, "1"), (5, null) })
        {
            BallBehaviour.noOfHits = hits;
            GUIControl.Instance.GameOver();
            Assert.Equal(earned, Shown("FinishPanel") ? Obj("Earned").GetComponent<Text>().text : null);
            // Reloading GamePlay and stepping once gives each case a fresh hole.
            EngineHost.LoadScene("GamePlay"); EngineHost.Step();
        }
        // Stars add up only from finished holes: 100 + 2 + 1, while the saved level record keeps
        // its best, 2.
        Assert.Equal(100 + 2 + 1, StoreManager.instance.Stars);
        Assert.Equal("2", Stars("LevelOne", 1));               // the best result stays
        Assert.Equal(4, PlayerPrefs.GetInt("Lives"));          // par + 2 failed

        // A stop on par 3 leaves play running; on par 2 the first stop fails, and a second stop
        // call takes no further life.
        BallBehaviour.OnBallStopped();                         // a stop on a par-3 hole: play goes on
        Assert.False(Shown("FailPanel"));
        Run("tap QuitButton", "wait 0.2");
        Play("LevelTwo", 2);                                   // par 2: the first stop fails
        BallBehaviour.OnBallStopped();
        BallBehaviour.OnBallStopped();
        Assert.True(Shown("FailPanel"));
        // 4 - 1 for quitting - 1 for the failed stop = 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Lives"));          // one for quitting, one for the stop (not two)
    }

    [Fact]
    public void Rules_InterstitialEveryShowAdNumberLevels_NeverUnder2_NoneWithNoAds()
    {
        Menu(("cbAdTrigger", 11));
        Play();
        Run("wait 0.2");
        // At 11 the call only raises the counter to 12 and goes to the map.
        GUIControl.Instance.nextLevelButton();                 // 11 < 12: counted, no ad
        Run("wait 0.2");
        Assert.Equal(12, PlayerPrefs.GetInt("cbAdTrigger"));
        Run("tap Level1", "tap PlayButton", "wait 0.5");
        // At 12 the ad plays first, so the scene is still GamePlay; the map loads and the counter
        // resets to 0 afterwards.
        GUIControl.Instance.nextLevelButton();                 // 12: the ad, then the map
        Assert.Equal(11, PlayerPrefs.GetInt("ShowAdNumber"));
        Assert.Equal("GamePlay", SceneName);
        Run("wait 0.2");
        Assert.Equal(("Map1", 0), (SceneName, PlayerPrefs.GetInt("cbAdTrigger")));

        // With the ad number at 2 and the counter at 2, a retry shows the ad, the ad number stays
        // at 2, and the counter is cleared.
        PlayerPrefs.SetInt("ShowAdNumber", 2);
        PlayerPrefs.SetInt("cbAdTrigger", 2);
        Run("tap Level1", "tap PlayButton", "wait 0.5");
        GUIControl.Instance.retryLevelButton(false);
        Assert.Equal(2, PlayerPrefs.GetInt("ShowAdNumber"));
        Run("wait 0.2");
        Assert.Equal(("GamePlay", 0), (SceneName, PlayerPrefs.GetInt("cbAdTrigger")));

        // With noAds set, Next goes straight to the map and the counter stays at 0.
        PlayerPrefs.SetInt("noAds", 1);
        GUIControl.Instance.nextLevelButton();
        Run("wait 0.1");
        Assert.Equal(("Map1", 0), (SceneName, PlayerPrefs.GetInt("cbAdTrigger")));
    }

    [Fact]
    public void Rules_ALevelOpensWhenTheOneBeforeHasAStar()
    {
        Menu(("LevelFour.002.StarsCount", 1));
        Run("tap PlayButton", "tap LevelFour LoadLevel", "wait 0.5");
        // Sorted by Number so the three flags line up with levels 1 to 3.
        var levels = Object.FindObjectsOfType<MapLevelUi>().OrderBy(l => l.Number).ToArray();
        // Level 2 is locked because level 1 has no star, while level 3 opens on level 2's star;
        // only the locked level carries a sprite.
        Assert.Equal(new[] { false, true, false }, levels.Select(l => l.IsLocked));
        Assert.Equal(new[] { false, true, false }, levels.Select(l => l.GetComponent<Image>().sprite != null)); // the lock sprite
        Assert.Equal("JellyButtonIdle", Obj("Level3").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Null(Obj("Level1").GetComponent<Animator>().runtimeAnimatorController);
    }

    [Fact]
    public void Rules_RestartBooster_OnlyToAShotStartOverAUnitAway_OncePerShot()
    {
        Menu();
        Play();
        // A 0.1-second shot ends within a unit of the start.
        Shoot(0.1f);                                           // stops within a unit of the start
        var stop = Ball.transform.position;
        Run("tap RestartBooster");
        // Restart then leaves the ball where it is and keeps the hit count at 1, but still spends
        // a booster (10 to 9).
        Assert.Equal((stop, 9, 1), (Ball.transform.position, StoreManager.instance.Boosters, BallBehaviour.noOfHits));

        Shoot(0.5f);                                           // from there to about z 3
        Run("tap RestartBooster", "wait 0.1");
        // After a longer shot, restart returns the ball to that shot's start and restores the hit
        // count, spending another booster (8).
        Assert.Equal((stop, 8, 1), (Ball.transform.position, StoreManager.instance.Boosters, BallBehaviour.noOfHits));
        Run("tap RestartBooster");                             // again in the same shot: charged, nothing moves
        Assert.Equal((stop, 7, 1), (Ball.transform.position, StoreManager.instance.Boosters, BallBehaviour.noOfHits));
    }
}

/// <summary>
/// Treats two vectors as equal when they are less than 0.001 apart.
/// </summary>
class VecEq : System.Collections.Generic.IEqualityComparer<Vector3>
{
    public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-3f;
    /// <summary>
    /// Every vector hashes to 0, so hashing never separates two vectors that Equals would call
    /// equal.
    /// </summary>
    public int GetHashCode(Vector3 v) => 0;
}
