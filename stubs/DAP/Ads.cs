// Stand-in for the DAP ad service: nothing is fetched or shown; each load, show and play is
// logged, and the callbacks run as the service would call them. Ad.LoadsFail makes loads fail.
using System;
using UnityEngine;

namespace DAP
{
    public enum AdPosition
    {
        Bottom
    }

    public abstract class Ad
    {
        // While set, every load fails and calls the ad's error callback.
        public static bool LoadsFail;

        protected bool ready;

        public void LoadAd()
        {
            ready = !LoadsFail;
            Debug.Log(GetType().Name + (ready ? " loaded" : " failed to load"));
            if (ready) Loaded(); else Failed();
        }

        public void Dispose() => ready = false;

        protected abstract void Loaded();

        protected abstract void Failed();
    }

    public class BannerAd : Ad
    {
        public Action BannerAdLoaded, BannerAdClicked;
        public Action<string> BannerAdError;

        public BannerAd(int pid, AdPosition position) { }

        public void Show() => Debug.Log("BannerAd shows");

        public int GetWidthInPixels() => 320;

        public int GetHeightInPixels() => 50;

        protected override void Loaded() => BannerAdLoaded?.Invoke();

        protected override void Failed() => BannerAdError?.Invoke("no fill");
    }

    public class InterstitialAd : Ad
    {
        public Action InterstitialAdReceive, InterstitialAdPresent, InterstitialAdClicked, InterstitialAdDismissed;
        public Action<int> InterstitialAdError;

        public InterstitialAd(int pid) { }

        public bool IsReadyToShow() => ready;

        // Shown and closed at once; used up until the next load.
        public void ShowAd()
        {
            if (!ready) return;
            ready = false;
            Debug.Log("InterstitialAd shows");
            InterstitialAdPresent?.Invoke();
            InterstitialAdDismissed?.Invoke();
        }

        protected override void Loaded() => InterstitialAdReceive?.Invoke();

        protected override void Failed() => InterstitialAdError?.Invoke(3);
    }

    public class VideoAd : Ad
    {
        public Action<bool, bool> VideoAdEnd;
        public Action<int> VideoAdError;
        public Action VideoAdPlayable, VideoAdStart, VideoAdClick, VideoAdClose, VideoCompleted;

        public VideoAd(int pid) { }

        public bool IsAdPlayable() => ready;

        // Played through to the end; used up until the next load.
        public void PlayAdVideo()
        {
            if (!ready) return;
            ready = false;
            Debug.Log("VideoAd plays");
            VideoAdStart?.Invoke();
            VideoCompleted?.Invoke();
            VideoAdEnd?.Invoke(true, false);
            VideoAdClose?.Invoke();
        }

        protected override void Loaded() => VideoAdPlayable?.Invoke();

        protected override void Failed() => VideoAdError?.Invoke(3);
    }
}
