using System;
using System.Linq;
using Cinemachine;
using UnityEngine;

public static partial class Scenes
{
    const int HolesPerCourse = 3;

    // The prefabs Resources.Load reaches: the holes (named as the MapSender lists them), a ball for each
    // skin, and the map's idle animation for the last open level.
    static void RegisterPrefabs()
    {
        foreach (var (name, (par, cup, extra)) in Sender().LevelOne.Concat(Sender().LevelTwo).Concat(Sender().LevelThree).Concat(Sender().LevelFour).Zip(HoleKinds))
            EngineHost.RegisterPrefab(name, () => Hole(name.Substring(6), par, cup, extra));
        foreach (BallBehaviour.BallType t in Enum.GetValues(typeof(BallBehaviour.BallType)))
            EngineHost.RegisterPrefab("Balls/" + t, () => Ball(t.ToString()));
        EngineHost.RegisterPrefab("JellyButtonIdle", () => new RuntimeAnimatorController { name = "JellyButtonIdle" });
    }

    // The holes of each course, in map order.
    public static MapSender Sender()
    {
        var s = ScriptableObject.CreateInstance<MapSender>();
        string[] Names(string c) => Enumerable.Range(1, HolesPerCourse).Select(i => "Holes/" + c + i).ToArray();
        s.LevelOne = Names("One"); s.LevelTwo = Names("Two"); s.LevelThree = Names("Three"); s.LevelFour = Names("Four");
        return s;
    }

    // Each hole: par, cup position (the ball starts at 0, 0.35, 0 and the camera looks along +z), and
    // the course pieces it has.
    static readonly (int par, Vector3 cup, Action<GameObject> extra)[] HoleKinds =
    {
        (3, new Vector3(0, 0.35f, 6), null),
        (3, new Vector3(1.5f, 0.35f, 5), h => Piece<RotateObject>(h, "Windmill", new Vector3(1, 1, 3)).axisSpeed = new Vector3(0, 0, 90)),
        (4, new Vector3(0, 0.35f, 12), h =>
        {
            Piece<Teleporter>(h, "Teleporter", new Vector3(0, 0.35f, 3), new Vector3(1, 0.5f, 0.4f)).Teleporter_Out = Piece<Transform>(h, "TeleporterOut", new Vector3(0, 0.35f, 8));
            Piece<JumpBooster>(h, "JumpPad", new Vector3(0, 0.35f, 10), new Vector3(1, 0.5f, 0.4f)).JumpSpeed = 90;
        }),
        (2, new Vector3(0, 0.35f, 5), null),
        (2, new Vector3(0, 0.35f, 7), h => Piece<JumpBooster>(h, "JumpPad", new Vector3(0, 0.35f, 4), new Vector3(1, 0.5f, 0.4f)).JumpSpeed = 90),
        (2, new Vector3(0, 0.35f, 4), null),
        (3, new Vector3(0, 0.35f, 8), CameraZones),
        (3, new Vector3(0, 0.35f, 8), h =>
        {
            var marker = B.Obj("Marker", h);
            marker.transform.localPosition = new Vector3(4, 0.35f, 3);
            B.Set(Piece<PointerZone>(h, "PointerZone", new Vector3(0, 0.35f, 2.5f), new Vector3(3, 0.5f, 1)), "pointAt", marker);
            B.Set(Piece<PointerZone>(h, "BackToHoleZone", new Vector3(0, 0.35f, 5.5f), new Vector3(3, 0.5f, 1)), "backToHole", true);
        }),
        (3, new Vector3(0, 0.35f, 6), h => Laser(Piece<Transform>(h, "LaserGate", new Vector3(-1.4f, 0.4f, 3)).gameObject, 3)),
        (4, new Vector3(0, 0.35f, 9), h => Piece<RotateObject>(h, "Spinner", new Vector3(0, 0.35f, 4.5f)).axisSpeed = new Vector3(0, 120, 0)),
        (3, new Vector3(-1, 0.35f, 7), h => Piece<RotateObject>(h, "Spinner", new Vector3(0, 0.35f, 3)).axisSpeed = new Vector3(0, -90, 0)),
        (4, new Vector3(1, 0.35f, 10), h => Piece<RotateTo>(h, "Sign", new Vector3(-1, 1, 1))),
    };

    // A course piece at a place in the hole; with a size it is a trigger box.
    static T Piece<T>(GameObject hole, string name, Vector3 at, Vector3? trigger = null) where T : Component
    {
        var go = B.Obj(name, hole);
        go.transform.localPosition = at;
        if (trigger is Vector3 size) { var c = go.AddComponent<BoxCollider>(); c.isTrigger = true; c.size = size; }
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A hole: Level with its par, a flat solid ground box reaching under the walls (Default layer, which the
    // ball's ground check casts against), the cup (TriggerControl) and out-of-bounds GameOverTriggers round the course.
    static GameObject Hole(string name, int par, Vector3 cup, Action<GameObject> extra)
    {
        var h = B.Obj(name);
        B.Add<Level>(h, "levName", name, "par", par);
        float length = cup.z + 2, width = Mathf.Abs(cup.x) + 1.5f;
        var ground = Piece<BoxCollider>(h, "Ground", new Vector3(0, 0.2f, length / 2 - 0.5f));
        ground.size = new Vector3(2 * width + 2, 0.1f, length + 5);
        Piece<TriggerControl>(h, "Cup", cup, new Vector3(0.5f, 0.5f, 0.5f));
        foreach (var (at, size) in new[] { (new Vector3(-width - 0.5f, 0.5f, length / 2 - 1), new Vector3(1, 3, length + 4)), (new Vector3(width + 0.5f, 0.5f, length / 2 - 1), new Vector3(1, 3, length + 4)),
            (new Vector3(0, 0.5f, -2.5f), new Vector3(2 * width, 3, 1)), (new Vector3(0, 0.5f, length + 1.5f), new Vector3(2 * width, 3, 1)) })
            Piece<GameOverTrigger>(h, "OutOfBounds", at, size).gameObject.layer = LayerMask.NameToLayer("GameOverTrigger");
        extra?.Invoke(h);
        return h;
    }

    // Zone cameras: inside Zone1 (a fast ball) its zone camera takes over; the follow camera runs while
    // the ball rolls; DymamicCinemachineBlendController adds each camera's blends to the brain.
    static void CameraZones(GameObject h)
    {
        var root = B.Obj("CameraZones", h);
        var follow = B.Obj("FollowCameraGroup", root, false);
        var followCam = Vcam(B.Obj("FollowCam", follow), 11);
        var zone = Piece<CameraZone>(root, "Zone1", new Vector3(0, 0.25f, 4), new Vector3(3, 0.5f, 5));
        B.Add<CameraZoneCollider>(B.Obj("ZoneCollider1", B.Obj("ZoneColliders", zone.gameObject))).transform.localScale = new Vector3(3, 0.5f, 5);
        var cams = B.Obj("ZoneCameras", zone.gameObject);
        var cam = Vcam(B.Obj("ZoneCam1", cams), 12);
        cam.transform.localPosition = new Vector3(3, 3, 0);
        B.Add<DynamicCinemachineBlend>(cam.gameObject, "BlendToThisCamera", new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 1),
            "BlendFromThisCamera", new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.Cut, 0));
        zone.ZoneCollidersRoot = zone.transform.Find("ZoneColliders");
        zone.ZoneCamerasRoot = cams.transform;
        B.Add<CameraZoneController>(root, "m_FollowCameraGroup", follow, "m_FollowCamera", followCam, "ZoneGizmoColors", new[] { Color.red });
        var blends = B.Add<DymamicCinemachineBlendController>(root);
        blends.OverrideDefaultBlend = true;
        blends.DefaultBlendForLevel = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 0.5f);
    }

    static CinemachineVirtualCamera Vcam(GameObject go, int priority) => B.Add<CinemachineVirtualCamera>(go, "Priority", priority);

    // A laser line (LineProjection) from the object along its forward, ending at what it hits.
    static void Laser(GameObject go, float length) =>
        B.Add<LineProjection>(go, "lineRenderer", go.AddComponent<LineRenderer>(), "lineLength", length, "lineEnd", B.Obj(go.name + "End", go).transform);

    // A ball: BallBehaviour with Rigidbody, SphereCollider and its arrow (an arrow and four lasers,
    // in AimPointerType order); tag "ball", layer "Ball".
    static GameObject Ball(string skin)
    {
        var go = B.Obj("Ball_" + skin);
        go.tag = "ball";
        go.layer = LayerMask.NameToLayer("Ball");
        var rb = go.AddComponent<Rigidbody>();
        rb.drag = 1;
        rb.isKinematic = true; // at rest until the first shot (BallBehaviour only watches a moving ball stop)
        go.AddComponent<SphereCollider>().radius = 0.1f;
        var arrowGo = B.Obj("BallArrow", go);
        var pointers = new[] { "Arrow", "LaserBlue", "LaserViolet", "LaserRed", "LaserGreen" }.Select(n => B.Obj(n, arrowGo, false)).ToArray();
        foreach (var p in pointers.Skip(1)) { p.transform.localEulerAngles = new Vector3(-90, 0, 0); Laser(p, 10); } // along the shot
        var ball = go.AddComponent<BallBehaviour>();
        var arrow = B.Add<BallArrow>(arrowGo, "arrowTypesObjects", pointers, "ball", ball);
        B.Set(ball, "chipVector", new Vector3(0, 0.6f, 0));
        B.Set(ball, "speedBoosterPower", 3f);
        B.Set(ball, "ballArrow", arrow);
        B.Set(ball, "minShotPower", 0f);
        B.Set(ball, "maxShotPower", 20f);
        B.Set(ball, "retrySoundFX", go.AddComponent<AudioSource>());
        ball.cachedTransform = go.transform;
        ball.cachedRigidbody = rb;
        return go;
    }
}
