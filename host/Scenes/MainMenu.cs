/*
 * Builds the MainMenu scene and the parts that Map1 reuses: Shop, Rewards and LeaderboardPanel.
 * Shop and LeaderboardPanel return their windows, which GUIMainMenu receives as ShopWindow and
 * leaderPanel. Courses supplies the object names and the levelName values of the course entries
 * here and of Map1's course buttons. Components that buttons call are often assigned after the
 * buttons are built, so their lambdas capture a local that is filled in later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Four course names, in this order, shared by the menu's course panel and by Map1's course
    /// buttons.
    /// </summary>
    static readonly string[] Courses = { "LevelOne", "LevelTwo", "LevelThree", "LevelFour" };

    // MainMenu: the menu, the four courses and the two challenges behind their buttons, settings,
    // player level, shop, free stuff, leaderboards, the fortune wheel and the change-name window.
    static void MainMenu()
    {
        var menu = B.Obj("GUIMainMenu");
        // A null parent gives the shop its own root; only the returned window is kept.
        var shop = Shop(null);
        var board = LeaderboardPanel();
        var gui = B.Add<GUIMainMenu>(menu, "ShopWindow", shop, "starText", B.Text("StarText", menu),
            "crossPromoBadge", B.Text("CrossPromoBadge", menu), "leaderPanel", board,
            "closeMainAnimation", B.Obj("CenterPanel", menu).AddComponent<Animator>());
        // The menu's animator hides the courses and the challenges until their button is pressed.
        var courses = B.Obj("CoursePanel", menu, false);
        // The button runs gui.playButton first and then activates the course panel itself.
        B.Button("PlayButton", menu, "Play", () => { gui.playButton(); courses.SetActive(true); });
        // Each course gets a LevelToLoad named after it, with a star text named from it; for
        // example "LevelOne" gets "LevelOneStars".
        foreach (var c in Courses) { var course = B.Obj(c, courses); B.Add<LevelToLoad>(course, "levelName", c, "totalStarsText", B.Text(c + "Stars", course)); }
        var challenges = B.Obj("ChallengePanel", menu, false);
        B.Button("ChallengesButton", menu, "Challenges", () => { gui.playChallenges(); challenges.SetActive(true); });
        // The two challenges load their scenes by name and skip the map.
        B.Button("ThreeStarButton", challenges, "Three Star", () => SceneManager.LoadScene("3Star_Challenge"));
        B.Button("HNOButton", challenges, "Hole 'N One", () => SceneManager.LoadScene("HNO_Challenge"));
        Settings();
        LevelProgress();
        B.Add<FreeStuffPanel>(B.Obj("FreeStuffPanel"));
        B.Add<PlayfabServerManager>(B.Obj("PlayfabServerManager"));
        // TurnWheelForCoins picks a prize with Random.Range(0, prizes.Length), whose upper bound
        // is exclusive, so each of these four values has a one in four chance.
        var wheel = B.Add<FortuneWheelManager>(B.Obj("FortuneWheel"), "prizes", new[] { 10, 25, 50, 100 });
        // SpinWheel is passed as a method group, bound to the wheel created on the line above.
        B.Button("SpinButton", wheel.gameObject, "Spin", wheel.SpinWheel);
        // Built with no parent and hidden at once; only the Edit Name button shows it again.
        var rename = NameWindow("ChangeNameWindow", null, "ChangeNameButton", "Change Name", w => w.ChangeNamePressed());
        rename.SetActive(false);
        B.Button("EditNameButton", menu, "Edit Name", () => rename.SetActive(true));
    }

    // GameMenu: each slider's value-changed event calls its switch, as a player's drag does.
    static void Settings()
    {
        var go = B.Obj("GameMenu");
        var fields = new List<object>();
        // Each tuple gives the object prefix, the GameMenu field prefix and the starting label;
        // for example ("Aim", "aim", "On") yields the keys "aimSlider" and "aimText".
        foreach (var (name, field, initial) in new[] { ("Aim", "aim", "On"), ("AutoAim", "auto", "On"), ("Cinema", "cinema", "On"), ("Sound", "sfx", "on") })
        {
            var slider = B.Obj(name + "Slider", go).AddComponent<Slider>();
            // With whole numbers on, the slider moves only in steps of one, so a drag raises
            // value-changed once per step.
            slider.wholeNumbers = true;
            // The list alternates a field name with its value, and the whole list is passed to
            // B.Add below.
            fields.AddRange(new object[] { field + "Slider", slider, field + "Text", B.Text(name + "Text", go, initial) });
        }
        var menu = B.Add<GameMenu>(go, fields.ToArray());
        // The listeners are wired by index, so s[0] to s[3] must be the Aim, AutoAim, Cinema and
        // Sound sliders in loop order; reordering the tuple list changes which switch each slider
        // calls.
        var s = go.GetComponentsInChildren<Slider>();
        s[0].onValueChanged.AddListener(_ => menu.SwitchAim());
        s[1].onValueChanged.AddListener(_ => menu.SwitchAutoAim());
        s[2].onValueChanged.AddListener(_ => menu.SwitchCinema());
        s[3].onValueChanged.AddListener(_ => menu.SwitchSound());
    }

    // The player level: its reward data, the congratulations window and the stats (share) panel.
    static void LevelProgress()
    {
        var go = B.Obj("LevelProgress");
        var congrats = B.Obj("CongratsWindow", go, false);
        var stats = B.Obj("StatsPanel", go);
        // lp is captured by the Collect lambda before it is assigned on the line after.
        LevelProgressController lp = null;
        // Collect hides the window and then calls CloseCongratsWindow.
        B.Button("CongratsClose", congrats, "Collect", () => { congrats.SetActive(false); lp.CloseCongratsWindow(); });
        lp = B.Add<LevelProgressController>(go, "_rewardData", Rewards(), "_congratsWindow", congrats,
            "_congratsMessage", B.Text("CongratsLevel", congrats), "_starsRewardMessage", B.Text("CongratsStars", congrats),
            "_connectStatus", B.Text("ConnectStatus", stats, "Connect"), "_profileUsernameInfo", B.Text("ProfileName", stats),
            "_profileStarInfo", B.Text("ProfileLevel", stats), "_totalStarsWonText", B.Text("TotalStarsWon", stats),
            "_levelsCompletedText", B.Text("LevelsCompleted", stats), "_holeInOneStreakText", B.Text("HNOStreak", stats),
            "_threeStarStreakText", B.Text("ThreeStarStreak", stats), "_profilePictureInfo", B.Image("ProfilePicture", stats));
    }

    // Reward data: 81 stages a course; level N spans 100 x N XP and rewards 50 x N stars.
    public static RewardSystem Rewards()
    {
        var r = ScriptableObject.CreateInstance<RewardSystem>();
        // All four courses get the same stage count of 81.
        r._levelOneAmount = r._levelTwoAmount = r._levelThreeAmount = r._levelFourAmount = 81;
        // Index i holds 100 x i, so the array runs 0, 100, 200 up to 9900 across 100 entries.
        r._requiredXPPerLevel = Enumerable.Range(0, 100).Select(i => 100 * i).ToArray();
        // Unlike the XP array this starts at 1: index 0 holds 50 and index 99 holds 5000.
        r._starRewards = Enumerable.Range(1, 100).Select(i => 50 * i).ToArray();
        return r;
    }

    // The shop: Shop and TabManagement stay awake; the window (tabs of ShopElement and ShopAccessory
    // entries, each named by its shop id) opens from the menus. Returns the window.
    public static GameObject Shop(GameObject parent)
    {
        var go = B.Obj("Shop", parent);
        B.Add<Shop>(go);
        var window = B.Obj("ShopWindow", go, false);
        B.Button("ShopClose", window, "Close", () => window.SetActive(false));
        // Every tab is built under the window by this local helper.
        GameObject Tab(string name) => B.Obj(name, window, false);
        GameObject stars = Tab("StarTab"), boosters = Tab("BoosterTab"), lives = Tab("LivesTab"), lasers = Tab("LaserTab"), balls = Tab("BallTab");
        // Each of the five tab buttons in TabManagement shows one of these objects and hides the
        // rest.
        B.Add<TabManagement>(go, "starTab", stars, "boosterTab", boosters, "livesTab", lives, "laserTab", lasers, "ballTab", balls);
        // The entry's shop id is also its object name, and its button forwards clicks to
        // ShopElement.ButtonPressed.
        void Element(GameObject tab, ShopElement.ElementType type, string id, string caption)
        {
            var e = B.Obj(id, tab);
            e.AddComponent<Text>().text = caption;
            var s = e.AddComponent<ShopElement>();
            s.elementType = type; s.shopId = id;
            e.AddComponent<Button>().onClick.AddListener(s.ButtonPressed);
        }
        // Four star packs, captioned from the count; for example 2500 gives "2500 Stars".
        foreach (var (id, n) in new[] { ("com.gm.starpack1", 2500), ("com.gm.starpack2", 5000), ("com.gm.starpack3", 10000), ("com.gm.starpack4", 25000) })
            Element(stars, ShopElement.ElementType.buyStars, id, n + " Stars");
        // No Ads sits in the star tab with the buyStars type.
        Element(stars, ShopElement.ElementType.buyStars, "com.retro.noads", "No Ads");
        Element(boosters, ShopElement.ElementType.convertCoins, "10Boosters", "10 Boosters: 500 Stars");
        Element(boosters, ShopElement.ElementType.convertCoins, "25Boosters", "25 Boosters: 1000 Stars");
        Element(boosters, ShopElement.ElementType.convertCoins, "InfiniteBoosters", "Infinite Boosters: 10000 Stars");
        Element(lives, ShopElement.ElementType.convertCoins, "refillStars", "Refill Lives: 500 Stars");
        Element(lives, ShopElement.ElementType.convertCoins, "2hourslives", "2 Hours Unlimited Lives: 1000 Stars");
        Element(lives, ShopElement.ElementType.convertCoins, "InfiniteLives", "Infinite Lives: 10000 Stars");
        Element(lives, ShopElement.ElementType.buyLives, "com.gm.infinite", "Infinite Lives");
        // Ball skins and lasers at the prices of the shop's data file, numbered as the accessories are.
        var json = SimpleJSON.JSONNode.Parse(((TextAsset)Resources.Load("DefaultJsons/AccessoriesJson")).text);
        for (int i = 0; i < json.Count; i++)
        {
            string id = json[i]["bundleId"].Value;
            // An id that contains "ball" goes to the ball tab, and any other id goes to the laser
            // tab.
            var e = B.Obj(id, id.Contains("ball") ? balls : lasers);
            // The accessory number is parsed from the id starting at character 11 for balls and 12
            // for lasers; int.Parse throws if the rest of the id is not digits.
            var a = B.Add<ShopAccessory>(e, "accessoryNumber", int.Parse(id.Substring(id.Contains("ball") ? 11 : 12)),
                "useText", e.AddComponent<Text>(), "ownedCheck", B.Obj(id + ".Owned", e, false), "Price", json[i]["price"].AsInt);
            a.shopId = id;
            e.AddComponent<Button>().onClick.AddListener(a.ButtonPressed);
        }
        return window;
    }

    // The leaderboard panel: three tabs, the board's name, eight rows (hidden until filled) and the dots
    // that mark the player's own row put in below the top.
    static GameObject LeaderboardPanel()
    {
        // Built with no parent; the menu and map open it through their leaderboard buttons.
        var go = B.Obj("LeaderboardPanel", null, false);
        B.Button("LeaderboardClose", go, "Close", () => go.SetActive(false));
        // The three tabs get a RectTransform each and are handed over as tabTranform in this
        // order.
        var tabs = new[] { "WeeklyTab", "GlobalTab", "FriendsTab" }.Select(n => B.Obj(n, go).AddComponent<RectTransform>()).ToArray();
        var rows = new List<LeaderboardItem>();
        var times = new List<Text>();
        // Rows are numbered 1 to 8, and each has a panel holding a label, rank, name and value
        // text.
        for (int i = 1; i <= 8; i++)
        {
            var row = B.Obj("Row" + i, go);
            var panel = B.Image("Row" + i + "Panel", row, false);
            // Each row's label text is collected into times, which becomes leaderboardTimeText in
            // row order.
            times.Add(B.Text("Row" + i + "Label", panel.gameObject));
            var item = B.Add<LeaderboardItem>(row);
            item.index = B.Text("Row" + i + "Rank", panel.gameObject);
            item.displayedName = B.Text("Row" + i + "Name", panel.gameObject);
            item.value = B.Text("Row" + i + "Value", panel.gameObject);
            item.panel = panel;
            rows.Add(item);
        }
        // The dots and the loading text are passed as GameObjects, not as Text.
        var m = B.Add<LeaderboardManager>(go, "tabTranform", tabs, "dots", B.Text("Dots", go, "...", false).gameObject,
            "loading", B.Text("LoadingBoard", go, "Loading...", false).gameObject, "leaderboardTimeText", times.ToArray(),
            "leaderboardTypeText", B.Text("BoardType", go));
        // leaderboardsItems is assigned directly after the component is added.
        m.leaderboardsItems = rows;
        return go;
    }
}
