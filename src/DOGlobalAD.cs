/*
 * Keeps one persistent ad controller that owns a banner, an interstitial and a rewarded video.
 * Awake makes the first instance the singleton, creates all three ads in InitAD and keeps it
 * across scenes. Error callbacks clear a per-ad flag and schedule a reload by method name after
 * reloadTimeOut. Interstitials are gated by level rules, a call counter, a cooldown flag reset by
 * a delayed Invoke, and the length of time the app spent paused. A rewarded callback stored by
 * ShowVideoAd runs once when a video completes.
 */
using System;
using DAP;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DOGlobalAD : MonoBehaviour {

    private static DOGlobalAD m_Singleton;
    public static DOGlobalAD Singleton
    {
        get
        {
            return m_Singleton;
        }
    }

    private static int Banner_PID = 0;
    private static int INTERSTITIAL_PID = 0;
    private static int VIDEO_PID = 0;

    private BannerAd bannerAd;
    private InterstitialAd interstitialAd;
    private VideoAd videoAd;
    private Action action;
    /// <summary>
    /// The minimum gap between ApplicationPause and ApplicationFocus, in the units
    /// TimeUtil.GetTimeStamp returns, before returning to the app shows an interstitial.
    /// </summary>
    private float timeSpace = 90f;
    private long pauseTime;
    /// <summary>
    /// Seconds to wait after an ad error before the matching ReLoad method runs.
    /// </summary>
    private float reloadTimeOut = 15f;
    /// <summary>
    /// While false, ShowInterstitialAdForTimeLimit shows nothing. ResetTimeFlag sets it back to
    /// true.
    /// </summary>
    private bool isShowInterAdTimeFlag = true;
    private bool isBannerAdError;
    private bool isInterstitialAdError;
    private bool isVideoAdError;
    /// <summary>
    /// Cooldown lengths in seconds: 20 for levels below 40 and 40 from level 40 on.
    /// </summary>
    static int level40min = 20;
    static int level40max = 40;
    private void ReLoadBannerAd()
    {        
        // The error callback clears the flag and the delayed call sets it, so repeated scheduled
        // calls after one error load the ad only once.
        if (!isBannerAdError)
        {
            isBannerAdError = true;
            bannerAd.LoadAd();
        }
    }
    private void ReLoadInterstitialAd()
    {
        if (!isInterstitialAdError)
        {
            isInterstitialAdError = true;
            interstitialAd.LoadAd();
        }
    }
    private void ReLoadVideoAd()
    {
        if (!isVideoAdError)
        {
            isVideoAdError = true;
            videoAd.LoadAd();
        }
    }
    public void InitAD()
    {
        if(bannerAd == null)
        {
            bannerAd = new BannerAd(Banner_PID, AdPosition.Bottom);
            // The banner shows itself as soon as it loads, with no separate Show call needed.
            bannerAd.BannerAdLoaded = delegate {
                bannerAd.Show();
                Debug.Log("BannerAdLoaded width : " + bannerAd.GetWidthInPixels() + ", height : " + bannerAd.GetHeightInPixels());
            };
            bannerAd.BannerAdError = delegate (string errorMessage)
            {
                Debug.Log("BannerAdError : " + errorMessage);
                isBannerAdError = false;
                // Invoke resolves the method by its string name, so renaming ReLoadBannerAd breaks
                // the retry without a compile error.
                Invoke("ReLoadBannerAd", reloadTimeOut);
            };
            bannerAd.BannerAdClicked = delegate
            {
                Debug.Log("BannerAdClicked");
            };
            bannerAd.LoadAd();
        }
        if (interstitialAd == null)
        {
            interstitialAd = new InterstitialAd(INTERSTITIAL_PID);
            interstitialAd.InterstitialAdReceive = delegate {
                Debug.Log("InterstitialAdReceive");
            };
            interstitialAd.InterstitialAdPresent = delegate {
                Debug.Log("InterstitialAdPresent");
            };
            interstitialAd.InterstitialAdClicked = delegate {
                Debug.Log("InterstitialAdClicked");
            };
            interstitialAd.InterstitialAdDismissed = delegate {
                Debug.Log("InterstitialAdDismissed");
            };
            interstitialAd.InterstitialAdError = delegate (int errorCode)
            {
                Debug.Log("InterstitialAdError : " + errorCode);
                isInterstitialAdError = false;
                Invoke("ReLoadInterstitialAd", reloadTimeOut);
            };
            interstitialAd.LoadAd();
        }
        if(videoAd == null)
        {
            videoAd = new VideoAd(VIDEO_PID);
            videoAd.VideoAdEnd = delegate (bool isSuccessfulView, bool isCallToActionClicked)
            {
                Debug.Log("isSuccessfulView : " + isSuccessfulView.ToString() +", isCallToActionClicked : " +isCallToActionClicked.ToString());
            };
            videoAd.VideoAdError = delegate (int errorCode)
            {
                Debug.Log("errorCode : " + errorCode);
                isVideoAdError = false;
                Invoke("ReLoadVideoAd", reloadTimeOut);
            };
            videoAd.VideoAdPlayable = delegate
            {
                Debug.Log("VideoAdPlayable");
            };
            videoAd.VideoAdStart = delegate
            {
                Debug.Log("VideoAdStart");
            };
            videoAd.VideoAdClick = delegate
            {
                Debug.Log("VideoAdClick");
            };
            videoAd.VideoAdClose = delegate
            {
                Debug.Log("VideoAdClose");
            };
            videoAd.VideoCompleted = delegate
            {
                // The stored action runs on completion and is then cleared, so one reward is paid
                // per stored callback.
                if(action != null)
                {
                    action();
                    action = null;
                }
                Debug.Log("VideoCompleted");
            };
            videoAd.LoadAd();
        }
        // When the ads already exist, calling InitAD again only reopens the interstitial cooldown
        // and resets the refresh counter.
        isShowInterAdTimeFlag = true;
        interAdRefreshNum = 0;
    }

    public bool IsVideoAdPlayable()
    {
        return videoAd.IsAdPlayable();
    }

    public void ShowVideoAd(Action _action)
    {
        // The action is stored even when no video is playable. A later completed video would then
        // run it.
        action = _action;
        if (videoAd.IsAdPlayable())
        {
            videoAd.PlayAdVideo();
            // Starts loading the next video right after playing, so the next call can find one
            // ready.
            videoAd.LoadAd();
        }
    }

    public void ShowBannerAd()
    {
        bannerAd.Show();
        bannerAd.LoadAd();
    }
    public void ShowInterstitialAd()
    {
        if (interstitialAd.IsReadyToShow())
        {
            interstitialAd.ShowAd();
            interstitialAd.LoadAd();
        }
    }


    private void ResetTimeFlag()
    {
        isShowInterAdTimeFlag = true;
    }
    private void ShowInterstitialAdForTimeLimit(int level)
    {
        // The cooldown starts even if ShowInterstitialAd found no ready ad and showed nothing.
        if (isShowInterAdTimeFlag)
        {
            ShowInterstitialAd();
            if (level < 40)
            {
                Invoke("ResetTimeFlag", level40min);
            }
            else if(level >= 40)
            {
                Invoke("ResetTimeFlag", level40max);
            }
            
            isShowInterAdTimeFlag = false;
        }
    }
    public void ShowInterstitialAdForLevel(int level)
    {
        // Levels 4, 6, 8 and 10 and every level above 10 can show an interstitial. Levels below 4
        // and 5, 7 and 9 never do.
        if(level >= 4 && level <= 10)
        {
            if(level % 2 == 0)
            {
                ShowInterstitialAdForTimeLimit(level);
            }
        }
        else if (level > 10)
        {
            ShowInterstitialAdForTimeLimit(level);
        }
    }
    static int interAdRefreshMaxNum = 3;
    int interAdRefreshNum = 0;
    public void ReSetInterAdRefresh()
    {
        interAdRefreshNum = 0;
    }
    public bool ShowInterstitialAdForRefresh(int level)
    {
        interAdRefreshNum++;        
        // Example: the first and second calls return false, and the third tries to show and
        // returns true even when the cooldown blocks the ad. The count then starts over.
        if (interAdRefreshNum >= interAdRefreshMaxNum)
        {
            ShowInterstitialAdForTimeLimit(level);
            interAdRefreshNum = 0;
            return true;
        }
        return false;
    }
    public void InitAppRater()
    {
        AppRater.SetFirstShowTime(0);
    }

    public void ShowAppRater()
    {
        AppRater.ShowRatingDialog();
    }

    public void ApplicationPause()
    {
        pauseTime = TimeUtil.GetTimeStamp(true);
    }
    public void ApplicationFocus()
    {
        // A pauseTime of 0 means no pause was recorded. Resetting it afterwards stops a second
        // focus event from showing another ad.
        if(pauseTime != 0)
        {
            var time = TimeUtil.GetTimeStamp(true);
            if(time - pauseTime >= timeSpace)
            {
                ShowInterstitialAd();
            }
            pauseTime = 0;
        }
    }
    public void LoadAllAd()
    {
        bannerAd.LoadAd();
        interstitialAd.LoadAd();
        videoAd.LoadAd();
    }

    /// <summary>
    /// Disposes only the ads that were created. A duplicate destroyed in Awake never ran InitAD, so
    /// it disposes nothing.
    /// </summary>
    private void OnDestroy()
    {
        if (bannerAd != null)
        {
            bannerAd.Dispose();
        }
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        if (videoAd != null)
        {
            videoAd.Dispose();
        }
    }

    void Start () {
	}
	
	void Update () {
		
	}
	
	void Awake()
    {
        // A second instance, for example from reloading the starting scene, destroys itself before
        // creating any ads.
        if (m_Singleton != null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        m_Singleton = this;
        InitAD();
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
}
