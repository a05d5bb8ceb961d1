/*
 * Drives the level-complete screen. On start it saves the stars earned, passes the count to the
 * stars Animator and hides the navigation buttons. Update watches the Animator until the clip for
 * that star count has played through, then shows the buttons, the full-stars offer (only at two
 * stars) and a single interstitial ad. A timer polls ad readiness to enable the full-stars button,
 * and a rewarded-video callback raises the result to three stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{

    public Text levelText;
    public GameObject replay;
    public GameObject main;
    public GameObject play;
    public GameObject stars;
    public GameObject allStar;

    public ParticleSystem starPars1;
    public ParticleSystem starPars2;
    public ParticleSystem starPars3;

    private string LevelTextStr = "Level: ";
    /// <summary>
    /// Update indexes this array by starNum, so the star count must stay within 0–4. Entry 4 is the
    /// state that SetAllStar drives.
    /// </summary>
    private string[] animStr ={"Star0","Star1","Star2","Star3","Star4"};

    private Animator anim;
    private AnimatorStateInfo info;
    private int starNum;
    AnimationClip clip;

    bool isShowAppRate;
    bool isShowInterAD;

    int currLevel;
    void SetLevelText()
    {
        currLevel = GameManager.Singleton.GetSelectLevel().level;
        levelText.text = (LevelTextStr + currLevel.ToString());
    }

    void ShowTipsState()
    {
        if(DOGlobalAD.Singleton.IsVideoAdPlayable())
        {
            allStar.GetComponent<UnityEngine.UI.Button>().enabled = true;
            allStar.GetComponent<UnityEngine.UI.Button>().interactable = true;
            // CancelInvoke with no arguments stops every pending Invoke on this component, which
            // ends the 0.3 s polling once a video is ready.
            CancelInvoke();
        }
        else
        {
            allStar.GetComponent<UnityEngine.UI.Button>().enabled = false;
            allStar.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    public void PlayStarEffect(int star)
    {
        if (star == 1)
            starPars1.Play();
        else if (star == 2)
            starPars2.Play();
        else if (star ==3)
            starPars3.Play();
    }

   void SetStar(int _starNum)
    {
        anim.SetInteger("starNum", _starNum);
    }

    // Use this for initialization
    void Start () {
        anim = stars.gameObject.GetComponent<Animator>();
        SetLevelText();
        starNum = GameScene.Singleton.GetStarNum();
        anim.SetInteger("starNum", starNum);
        SetButtonActive(false);
        allStar.SetActive(false);

        // Saves the result now, before any video upgrade; SetAllStar later saves again with 3.
        GameManager.Singleton.SetCompleteLevel(starNum);

        isShowAppRate = false;
        isShowInterAD = false;
        StatGame.Singleton.SetEvent("GameSuccessUI_CompleteLevel", "level: " + currLevel + " star: " + starNum);

        InvokeRepeating("ShowTipsState", 0.0f, 0.3f);

        StatGame.Singleton.SetNewHand(9, "GameFlow_Step_9_Success");
    }



    void ShowInterstitialAD()
    {
        if(!isShowInterAD)
        {
            GameScene.Singleton.ShowInterstitialAD();
            // Set after the first call because Update re-enters SetButtonActive(true) every frame
            // once the animation ends, so the ad is shown only once.
            isShowInterAD = true;
        }
    }

    void SetButtonActive(bool flag)
    {
        replay.SetActive(flag);
        main.SetActive(flag);
        play.SetActive(flag);
        if (flag)
        {
            if (starNum==2)
                allStar.SetActive(flag);
            ShowInterstitialAD();
        }
        else
        {
            allStar.SetActive(flag);
        }
    }

    // click to show video and set 3 stars
    public void GetAllStar()
    {
        // SetAllStar is passed as the callback rather than called here.
        GameScene.Singleton.ShowVideoAD(SetAllStar);
        StatGame.Singleton.SetEvent("GameSuccessUI_GetAllStarShowVideoAD", "GetAllStarShowVideoAD");
    }

    void SetAllStar()
    {
        anim.SetInteger("starNum", 4);
        GameManager.Singleton.SetCompleteLevel(3);
        StatGame.Singleton.SetEvent("GameSuccessUI_SetAllStar", "SetAllStar");
    }

    // Update is called once per frame
    void Update () {
        info = anim.GetCurrentAnimatorStateInfo(0);
        string animName = "Base Layer." + animStr[starNum];
        // A normalizedTime of 1.0 means one full playthrough. For example, starNum 2 waits for
        // "Base Layer.Star2" to finish.
        if (info.normalizedTime >=1.0f &&info.IsName(animName))
        {
            SetButtonActive(true);
        }
    }
}
