// Stand-in for the Tapdaq ads SDK: loads make an ad ready at once, shows use it up and report it closed (as if watched) on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public class TDAdEvent
    {
        public string tag;
        public TDAdEvent(string tag) { this.tag = tag; }
    }

    public static class TDCallbacks
    {
        /// <summary>
        /// Only these two events exist here; no load failure, display, click or reward event is
        /// ever raised.
        /// </summary>
        public static event Action<TDAdEvent> AdAvailable, AdClosed;
        internal static void Available(TDAdEvent e) => AdAvailable?.Invoke(e);
        internal static void Closed(TDAdEvent e) => AdClosed?.Invoke(e);
        static TDCallbacks() { EngineHost.WorldReset += () => AdAvailable = AdClosed = null; }
    }

    public static class AdManager
    {
        const string Interstitial = "INTERSTITIAL", Rewarded = "REWARD_AD";
        static bool initialised;
        static readonly HashSet<(string, string)> ready = new HashSet<(string, string)>();
        static AdManager() { EngineHost.WorldReset += () => { initialised = false; ready.Clear(); }; }

        public static void Init() { initialised = true; Debug.Log("[Tapdaq] initialised"); }
        public static bool IsInitialised() => initialised;

        public static void LoadInterstitial(string tag) => Load(Interstitial, tag);
        public static void LoadRewardedVideo(string tag) => Load(Rewarded, tag);
        public static bool IsInterstitialReady(string tag) => ready.Contains((Interstitial, tag));
        public static bool IsRewardedVideoReady(string tag) => ready.Contains((Rewarded, tag));
        public static void ShowInterstitial(string tag) => Show(Interstitial, tag);
        public static void ShowRewardVideo(string tag) => Show(Rewarded, tag);
        /// <summary>
        /// Only logs; no debugger screen opens.
        /// </summary>
        public static void LaunchMediationDebugger() => Debug.Log("[Tapdaq] mediation debugger launched");

        // As the SDK does, nothing loads before Init.
        static void Load(string type, string tag)
        {
            if (!initialised) { Debug.Log("[Tapdaq] not initialised, cannot load " + type + " " + tag); return; }
            ready.Add((type, tag));
            EngineHost.Later(() => TDCallbacks.Available(new TDAdEvent(tag)));
        }

        static void Show(string type, string tag)
        {
            if (!ready.Remove((type, tag))) { Debug.Log("[Tapdaq] no " + type + " ready for " + tag); return; }
            Debug.Log("[Tapdaq] showing " + type + " " + tag);
            EngineHost.Later(() => TDCallbacks.Closed(new TDAdEvent(tag)));
        }
    }
}
