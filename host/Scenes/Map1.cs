/*
 * Builds the Map1 scene: the map canvas with its load screen, locked window and scroll of hole
 * buttons, plus the shop and leaderboard panels made by MainMenu's builders. MapCanvasScript
 * receives most of these objects, and the play, shop and menu buttons call into it. Every hole
 * button shares one object from Sender() and has its own MapLevelUi. The course buttons load their
 * courses through LevelToLoad and are handed to MapButtonControl, and a LevelProgressMap with its
 * own congratulations window handles player level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Map1: the chosen course's holes (MapLevelUi buttons Level1..), the course buttons, the load
    // screen (ball, laser, the level's friend board, play), the shop, the locked window, player level.
    static void Map1()
    {
        var canvas = B.Obj("MapCanvas");
        var shop = Shop(null);
        // The panel's return value is not kept.
        LeaderboardPanel();
        // map is captured by the Play lambda while still null and read only on click.
        MapCanvasScript map = null;
        var load = B.Obj("LoadScreen", canvas, false);
        var board = LevelBoard(load);
        // Play calls MapCanvasScript.PlayLevel.
        B.Button("PlayButton", load, "Play", () => map.PlayLevel());
        B.Button("LoadScreenClose", load, "Back", () => load.SetActive(false));
        var locked = B.Obj("LockedWindow", canvas, false);
        B.Text("LockedText", locked, "Level Locked! Earn a star on the level before it.");
        B.Button("LockedClose", locked, "OK", () => locked.SetActive(false));
        var scroll = B.Obj("MapScroll", canvas, false);
        // The ball and laser images are numbered from 0: 17 ball images (0 to 16) and 5 laser
        // images (0 to 4).
        map = B.Add<MapCanvasScript>(canvas, "loadScreen", load, "scrollGameObject", scroll, "lowLeaderboard", board,
            "shopWindow", shop, "lockedWindow", locked, "boosterText", B.Text("BoosterText", canvas), "starText", B.Text("StarText", canvas),
            "levelNumberText", B.Text("LevelNumber", load), "levelName", B.Text("LevelName", load),
            "ballImages", Enumerable.Range(0, 17).Select(i => B.Obj("BallImage" + i, load, false)).ToArray(),
            "laserImages", Enumerable.Range(0, 5).Select(i => B.Obj("LaserImage" + i, load, false)).ToArray());
        // The method groups bind to map here, so this loop must run after the assignment above.
        // The leaderboard button opens the "Star" board.
        foreach (var (name, call) in new (string, System.Action)[] { ("StarShopButton", map.CallStarShop), ("BoosterShopButton", map.CallBoosterShop),
            ("LivesShopButton", map.LivesShop), ("LaserShopButton", map.CallLaserShop), ("BallShopButton", map.CallBallShop),
            ("MainMenuButton", map.MainMenu), ("LeaderboardButton", () => map.LeaderBoardOpen("Star")) })
            B.Button(name, canvas, null, () => call());

        B.Add<LevelMapsUI>(scroll);
        var sender = Sender();
        // Hole buttons are named Level1 up to Level{HolesPerCourse}, and each is captioned with
        // its number.
        for (int n = 1; n <= HolesPerCourse; n++)
        {
            var level = B.Button("Level" + n, scroll, n.ToString());
            level.AddComponent<Animator>();
            // Each hole gets three star texts, Star1 to Star3.
            var stars = Enumerable.Range(1, 3).Select(s => B.Text("Level" + n + "Star" + s, level, "*", false).gameObject).ToArray();
            // Every hole is put on map page 0, and all of them share the same sender.
            var ui = B.Add<MapLevelUi>(level, "Number", n, "stars", stars, "buttonImage", level.AddComponent<Image>(),
                "_lockSprite", B.Blank(), "mapPage", 0, "_mapSendeRewardSystem", sender);
            level.GetComponent<Button>().onClick.AddListener(ui.ButtonPressed);
        }
        // The four course buttons: each loads the map for its course; MapButtonControl dims the current one.
        var buttons = Courses.Select(c =>
        {
            var b = B.Button(c, canvas, null);
            b.AddComponent<Image>();
            var to = B.Add<LevelToLoad>(b, "levelName", c, "totalStarsText", B.Text(c + "Stars", b));
            b.GetComponent<Button>().onClick.AddListener(to.LoadLevel);
            return b.GetComponent<Button>();
        }).ToArray();
        B.Add<MapButtonControl>(canvas, "mapButton", buttons);

        var lp = B.Obj("LevelProgressMap");
        var congrats = B.Obj("CongratsWindow", lp, false);
        // Rewards() builds a new RewardSystem, so this is a separate instance from the main menu's
        // with the same values.
        var progress = B.Add<LevelProgressMap>(lp, "_rewardData", Rewards(), "_congratsWindow", congrats,
            "_congratsMessage", B.Text("CongratsLevel", congrats), "_starsRewardMessage", B.Text("CongratsStars", congrats));
        // As in the main menu, the window is hidden before CloseCongratsWindow runs.
        B.Button("CongratsClose", congrats, "Collect", () => { congrats.SetActive(false); progress.CloseCongratsWindow(); });
    }

    // A level's friend board (LevelLeaderboard): three slots, each a friend's avatar, name and strokes
    // or an invite. Returns the window.
    public static GameObject LevelBoard(GameObject parent)
    {
        var window = B.Obj("LevelLeaderboardWindow", parent, false);
        LevelLeaderboard lb = null;
        // The five arrays run in parallel: index i is slot i + 1.
        var holders = new GameObject[3]; var invites = new GameObject[3];
        var strokes = new Text[3]; var names = new Text[3]; var avatars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = B.Obj("Slot" + (i + 1), window);
            holders[i] = B.Obj("Friend" + (i + 1), slot);
            strokes[i] = B.Text("Strokes" + (i + 1), holders[i]);
            names[i] = B.Text("FriendName" + (i + 1), holders[i]);
            avatars[i] = B.Image("Avatar" + (i + 1), holders[i]);
            // Every invite button calls the same InviteFriend, with no slot index.
            invites[i] = B.Button("Invite" + (i + 1), slot, "Invite", () => lb.InviteFriend());
            invites[i].SetActive(false);
        }
        B.Button("LevelBoardClose", window, "Close", () => lb.CloseLeaderboard());
        // The component sits on its own object under parent, not inside the window. _slotsAmount
        // is 3, the length of every array.
        lb = B.Add<LevelLeaderboard>(B.Obj("LevelLeaderboard", parent), "_slotsAmount", 3, "_leaderboardWindow", window, "_strokes", strokes,
            "_names", names, "_avatars", avatars, "_avatarHolders", holders, "_inviteHolders", invites);
        return window;
    }
}
