/*
 * Drives the fail panel. Start shows the selected level number and logs flow step 10. ShowGameFail
 * toggles the panel, and showing it requests an interstitial ad at most once per component
 * instance, guarded by isShowInterAD.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailUI : MonoBehaviour
{
    public Text levelText;
    private string LevelTextStr = "Level: ";
    private bool isShowInterAD;
    private Animator anim;            //引用Animator组件
	private AnimatorStateInfo info;
    private int currLevel;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        isShowInterAD = false;
        SetLevelText();
        StatGame.Singleton.SetNewHand(10, "GameFlow_Step_10_Fail");
    }
    private void SetLevelText()
    {
        // The level comes from GameManager's current selection, not from GameScene.
        currLevel = GameManager.Singleton.GetSelectLevel().level;
        levelText.text = LevelTextStr + currLevel.ToString();
    }
    // 显示
    public void ShowGameFail(bool flag)
    {
        gameObject.SetActive(flag); 
        if (flag)
        {
            // Only the showing path asks for an ad; hiding never does.
            ShowInterstitialAD();
        }
    }
    public void ShowInterstitialAD()
    {
        // The flag is set after the first request, so further ShowGameFail(true) calls on this
        // instance skip the ad.
        if (false == isShowInterAD)
        {
            GameScene.Singleton.ShowInterstitialAD();
            StatGame.Singleton.SetEvent("GameFailUI_ShowInterstitialAD", "InterstitialAD");
            isShowInterAD = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
