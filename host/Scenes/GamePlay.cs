using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

public static partial class Scenes
{
    // GamePlay: GameStart puts the chosen hole in place; the ball, the camera rig, the hit button and
    // boosters, the HUD and result panels (GUIControl), tutorials, the FPS overlay, bird's-eye view, shop.
    static void GamePlay()
    {
        B.Add<GameStart>(B.Obj("GameStart"));
        BallsAndCamera();
        var shop = Shop(null);
        var hud = B.Obj("HUD");
        GameObject score = B.Obj("ScoreTextContain", hud), currency = B.Obj("CurrencyContain", hud, false), bottom = B.Obj("BottomPanel", hud),
            finish = B.Obj("FinishPanel", hud, false), fail = B.Obj("FailPanel", hud, false);
        GUIControl gui = null;
        var hit = HitAndBoosters(bottom, hud); // the boosters' script hears the ball stop while the bottom panel is hidden
        foreach (var (name, parent, caption, call) in new (string, GameObject, string, Action)[] {
            ("BirdsEyeButton", hud, "Bird's Eye", () => gui.birdsEyeButton()), ("ShopButton", bottom, "Shop", () => gui.CallShop()),
            ("QuitButton", bottom, "Quit", () => gui.LoadMainMenu(true)), ("RestartButton", bottom, "Restart", () => gui.retryLevelButton(true)),
            ("NextButton", finish, "Next", () => gui.nextLevelButton()), ("FinishRetry", finish, "Retry", () => gui.retryLevelButton(false)),
            ("FinishMenu", finish, "Menu", () => gui.LoadMainMenu(false)), ("ShareButton", finish, "Share", () => gui.LoginToFacebook()),
            ("FailRetry", fail, "Retry", () => gui.retryLevelButton(false)), ("SkipButton", fail, "Skip", () => gui.VideoPass()),
            ("FailMenu", fail, "Menu", () => gui.LoadMainMenu(false)), ("NoAdsButton", hud, "No Ads", () => gui.BuyNoAds()) })
            B.Button(name, parent, caption, () => call());
        B.Text("FinishTitle", finish, "Hole Complete!");
        B.Text("FailTitle", fail, "Failed! One life lost.");
        gui = B.Add<GUIControl>(hud, "currencyContain", currency, "scoreTextContain", score, "bottomPanel", bottom, "finishGO", finish,
            "noAdsButton", hud.transform.Find("NoAdsButton").gameObject, "failGO", fail, "ShopObject", shop,
            "finishStars", Enumerable.Range(1, 3).Select(i => B.Text("FinishStar" + i, finish, "*", false).gameObject).ToArray(),
            "shotTextMesh", new[] { B.Text("Shots", score), B.Text("FinishShots", finish), B.Text("FailShots", fail) },
            "totalStarText", B.Text("TotalStars", currency), "boosterText", B.Text("Boosters", currency), "earnedText", B.Text("Earned", finish),
            "parText", new[] { B.Text("Par", score), B.Text("FinishPar", finish), B.Text("FailPar", fail) });
        shop.transform.Find("ShopClose").GetComponent<Button>().onClick.AddListener(gui.KillShop);
        LevelBoard(hud);
        Tutorial<GUITut>("HoleTutorial", "Tap Hit to start the power bar, tap again to shoot.", "guiTut");
        Tutorial<GUITut1>("FirstTutorial", "Drag left or right to aim.", "firstTut");
        B.Add<FPSTest>(B.Obj("FPSTest"));
    }

    // The ball (BallsManager with a prefab per skin), the camera holder (tag camController) with the aim
    // camera, the main camera with the brain, the drag input, and the bird's-eye camera (tag birdsEyeCam;
    // a tap on the course there points it at that spot).
    public static void BallsAndCamera()
    {
        var entry = typeof(BallsManager).GetNestedType("BallToLoad", BindingFlags.NonPublic);
        var balls = Array.CreateInstance(entry, Enum.GetValues(typeof(BallBehaviour.BallType)).Length);
        foreach (BallBehaviour.BallType t in Enum.GetValues(typeof(BallBehaviour.BallType)))
        {
            var e = Activator.CreateInstance(entry, true);
            B.Set(e, "ballType", t);
            B.Set(e, "ballPrefab", Resources.Load("Balls/" + t));
            balls.SetValue(e, (int)t);
        }
        B.Add<BallsManager>(B.Obj("BallsManager"), "ballsToLoad", balls);

        var main = B.Obj("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        main.AddComponent<AudioListener>();
        main.transform.position = new Vector3(0, 1.55f, -2.5f);          // where the aim camera puts it
        main.transform.eulerAngles = new Vector3(20, 0, 0);
        var holder = B.Obj("CameraHolder");
        holder.tag = "camController";
        holder.transform.position = new Vector3(0, 0.35f, 0);
        holder.transform.eulerAngles = new Vector3(0, 180, 0); // forward points back at the camera: the shot goes along +z
        B.Add<CameraHolder>(holder, "repositionSpeed", 30f, "networkRotationSpeed", 10f, "bigBrains", main.AddComponent<CinemachineBrain>());
        B.Add<CameraManager>(holder);
        var aim = B.Obj("AimCam", holder);
        aim.transform.localPosition = new Vector3(0, 1.2f, 2.5f);
        aim.transform.localEulerAngles = new Vector3(20, 180, 0);
        Vcam(aim, 10).gameObject.AddComponent<CameraTargetControl>();
        B.Add<CameraRotationInput>(B.Obj("TouchInput"));

        var bird = B.Obj("BirdsEye");
        bird.tag = "birdsEyeCam";
        var birdCam = B.Obj("BirdCam", bird, false);
        birdCam.transform.position = new Vector3(0, 15, 5);
        birdCam.transform.eulerAngles = new Vector3(90, 0, 0);
        Vcam(birdCam, 20).gameObject.AddComponent<CameraTargetControl>();
        B.Add<PlaceTargetWithMouse>(B.Obj("BirdTarget", birdCam), "setTargetOn", birdCam);
        B.Add<BirdsEyeControl>(bird, "birdGameObject", birdCam);
    }

    // The hit button (HitButton with its 19 power bar frames; tapped twice to shoot), its chip face,
    // and the booster buttons (chip, restart at rest; speed, stop while the ball rolls).
    public static HitButton HitAndBoosters(GameObject parent, GameObject panelScript)
    {
        var go = B.Obj("HitButton", parent);
        var button = go.AddComponent<AnimatedButton>();
        B.Text("HitButtonText", go, "Hit");
        var animator = go.AddComponent<Animator>();
        var hit = B.Add<HitButton>(go, "myAnimator", animator);
        hit.pBar = Enumerable.Range(0, 19).Select(i => new Texture2D(200, 40) { name = "PowerBar" + i }).ToArray();
        button.onClick.AddListener(() => hit.HitButtonPressed(false));
        // The chip face of the same button: it takes a tap only while the animator shows it (last trigger
        // "ShowChipButton", set through the chip booster) and the ball is at rest.
        var chip = B.Button("ChipButton", parent, "Chip Shot", () => hit.HitButtonPressed(true));
        var face = chip.AddComponent<ChipFace>();
        (face.hitButton, face.animator) = (button, animator);
        chip.GetComponent<Button>().interactable = false;
        var panel = B.Obj("BoostersPanel", parent);
        var kinds = new[] { BoostersInfo.BoosterType.chipBall, BoostersInfo.BoosterType.restart, BoostersInfo.BoosterType.speedBoost, BoostersInfo.BoosterType.stopBall };
        var buttons = kinds.Select((k, i) =>
        {
            var b = B.Button(new[] { "ChipBooster", "RestartBooster", "SpeedBooster", "StopBooster" }[i], panel, BoostersInfo.GetBoosterName(k));
            b.GetComponent<Button>().onClick.AddListener(B.Add<InGameBoosterButton>(b, "boosterType", k, "hitButton", hit).TriggerBooster);
            b.SetActive(i < 2);
            return b;
        }).ToArray();
        B.Add<InGameBoostersPanel>(panelScript, "hitButton", button, "canvasGroup", panel.AddComponent<CanvasGroup>(), "boosterButtons", buttons);
        return hit;
    }

    // Keeps the chip face's button interactable in step with the hit button and its animator's last trigger.
    class ChipFace : MonoBehaviour
    {
        public Button hitButton;
        public Animator animator;

        void Update() => GetComponent<Button>().interactable = hitButton.interactable && animator.lastTrigger == "ShowChipButton";
    }

    // A tutorial shown until its OK is tapped once.
    static void Tutorial<T>(string name, string text, string rootField) where T : MonoBehaviour
    {
        var root = B.Obj(name);
        var content = B.Obj(name + "Content", root, false);
        B.Text(name + "Text", content, text);
        var t = B.Add<T>(root, rootField, root, "tutContain", content);
        B.Button(name + "Ok", content, "OK", () => t.SendMessage("ButtonTap"));
    }
}
