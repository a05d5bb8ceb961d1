/*
 * Runs the in-level HUD. It shows the level number, mirrors GameScene's star count onto the star
 * objects every frame, shows the hint only on level 3, and polls every 0.3 s until a video ad is
 * playable, after which the tips button is enabled and polling stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameingUI : MonoBehaviour
{
	private string LevelTextStr = "Level: ";
    public Text levelText;
    public GameObject[] stars;
    public GameObject hint;
    /// <summary>
    /// The only level on which ShowHintForLevel3 turns the hint on.
    /// </summary>
    private int showHintLevel = 3;
    private int currLevel;
    public GameObject tips;
    private void SetLevelText()
    {
        currLevel = GameManager.Singleton.GetSelectLevel().level;
        levelText.text = LevelTextStr + currLevel.ToString();
    }
    // Start is called before the first frame update
    void Start()
    {
        SetLevelText();
        // Passing false hides all three star objects before Update starts showing earned ones.
        SetStar(3, false);
        ShowHintForLevel3();
        // 取消重复定时器
		CancelInvoke();
		// 立即开始执行，然后每0.3秒执行调用。
		InvokeRepeating("ShowTipsState", 0, 0.3f);
    }
    private void ShowTipsState()
	{
        // The button stays disabled and non-interactable until the first playable check succeeds;
        // after that polling ends and the button is not disabled again here.
        if(DOGlobalAD.Singleton.IsVideoAdPlayable()){
            tips.GetComponent<Button>().enabled = true;
            tips.GetComponent<Button>().interactable = true;
            CancelInvoke();
        }else{
            tips.GetComponent<Button>().enabled = false;
            tips.GetComponent<Button>().interactable = false;
        }
    }
    public void ShowHintForLevel3()
    {
        if (currLevel == showHintLevel)
        {
            ShowHint(true);
        }
        else
        {
            ShowHint(false);
        }
    }
    public void ShowHint(bool flag)
    {
        hint.SetActive(flag);
    }
    // 设置星星数
    private void SetStar(int starNum,bool flag = true)
    {
        // Counts above 3 are ignored; the stars array needs at least three entries.
        if (starNum > 3)
        {
            return;
        }
        for (int i = 0; i < starNum; i++)
        {
            stars[i].SetActive(flag);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first starNum stars are activated, e.g. 2 turns on stars[0] and stars[1].
        int starNum = GameScene.Singleton.GetStarNum();
        SetStar(starNum);
    }
}
