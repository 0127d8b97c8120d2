using UnityEngine;

// The scenes the host builds, as their scene files hold them. Each scene is a method of Scenes.
public static partial class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Boot", Boot);
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("Map1", Map1);
        EngineHost.RegisterScene("GamePlay", GamePlay);
        EngineHost.RegisterScene("3Star_Challenge", ThreeStarChallenge);
        EngineHost.RegisterScene("HNO_Challenge", HNOChallenge);
        RegisterPrefabs();
    }

    // The boot scene: LoadingFirst starts analytics and moves on to Loading.
    static void Boot() => B.Add<LoadingFirst>(B.Obj("LoadingFirst"));
}
