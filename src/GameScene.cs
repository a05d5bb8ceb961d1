/*
 * Runs one level's play session. In Start it reads the selected level from GameManager,
 * deactivates every tollgate child named "GameScene" plus a number along with its "Hint1" node,
 * activates the current one, counts its tappable elements and sets up hints, the rating prompt and
 * ads. GameSuccess routes to GameOver or GameFail. Update fades hints once HideHint or HideNewHint
 * has set their flags. Retry and NextLevel reload "Scene1", and the static isRetryLevel survives
 * that reload to steer InitAd. The first instance registers itself as Singleton in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameScene : MonoBehaviour
{
	/// <summary>
	/// Overwritten in Start with GameManager's selected level.
	/// </summary>
	public int currLevel = 34;
	private int LevelMax = 50;
	public GameObject gameOver;
	public GameObject gameingUI;
	public GameObject gameFailUI;
	private GameObject tollGateGameObj;
	public RawIamgeControl rawIamgeControl;
	public GameObject tollgate;
	public GameObject tips;
	[Range(0, 3)]
	private int starNum;
	private static GameScene m_Singleton;
    private bool m_isGameOver;
    private FinshRole finshRole;
	private float fadeSpeed = 6f;
	private bool isHideHint = false;
	private bool isHideNewHint = false;
	private bool isShowHint = false;
	private bool isShowNewHint = false;
	private bool isShowAppRater = false;
	private bool isShowAD = true;
	/// <summary>
	/// Static, so it survives the "Scene1" reload. OnRetryButton sets it, NextLevel and MainScene
	/// clear it, and InitAd resets the interstitial refresh only while it is false.
	/// </summary>
	private static bool isRetryLevel = false;
	/// <summary>
	/// Counts taps reported through TapElementCount, compared against tapElementCountMax from
	/// InitTapElementCount.
	/// </summary>
	private int _tapElementCount;
	private int tapElementCountMax;
	/// <summary>
	/// Seconds, used as both the first delay and the repeat interval of ShowRefrshHint.
	/// </summary>
	private float tapElementShowRefresh = 2f;
	public bool isGameOver()
	{
		return m_isGameOver;
	}
	public int GetStarNum(){
		return starNum;
	}
	// 增加一个星星
	public void SetStarAdd()
	{
		// The clamp means a fourth star leaves starNum at 3 and replays "take_star3".
		starNum++;
		if (starNum > 3)
		{
			starNum = 3;
		}
		string soundName = "take_star" + starNum;
		SoundControl.Singleton.PlayAudioByName(soundName);
	}
    public void setGameOver(bool flag)
	{
		m_isGameOver = flag;
	}
	public static GameScene Singleton
	{
		get
		{
			return m_Singleton;
		}
	}
    void Start()
    {
		StatGame.Singleton.SetNewHand(3, "GameFlow_Step_3_InGame");

		// Order matters. LevelMax bounds the loop in SetLevelsDisable, and tollGateGameObj must be
		// set before InitTapElementCount, which looks up its "Board" and "prop" children.
		currLevel = GameManager.Singleton.GetSelectLevel().level;
		LevelMax = GameManager.Singleton.GetAllLevelMax();
		starNum = 0;
		gameOver.SetActive(false);
		gameFailUI.GetComponent<GameFailUI>().ShowGameFail(false);
		// 将所有的关卡隐藏
		SetLevelsDisable(false);
		ShowTips(false);
		// 启用当前关卡 GameScene99 <- 99 当前关数
		tollGateGameObj = setLevelTollgate("GameScene" + currLevel, true);

		InitTapElementCount();

		// True only when this level's "Hint" container has a child named "Hint"; isShowHint is
		// reset to false either way.
		isShowNewHint = IsNewHint(currLevel);
		isShowHint = false;

		isShowAppRater = false;
		ShowAppRater();
		if (isShowAD) {
			InitAd();
		}
		// Clears any repeating ShowRefrshHint poll before play begins.
		CancelInvoke();
		// 统计每一关
		StatGame.Singleton.StartLevel("level_" + currLevel);
	}
	void ShowAppRater()
	{
		// Runs at most once per scene instance and only from level 3. InitAppRater is called only
		// the first time ever, because the SaveGameData flag persists.
		if (!isShowAppRater && currLevel >= 3)
		{
            if (!SaveGameData.GetShowAppRater())
			{
				DOGlobalAD.Singleton.InitAppRater();
				SaveGameData.SetShowAppRater(true);
			}
			
			DOGlobalAD.Singleton.ShowAppRater();
			StatGame.Singleton.SetEvent("GameScene_ShowAppRater", "level: " + currLevel);
			isShowAppRater = true;
		}
	}
	public void ShowTips(bool flag,string str = "")
	{
		// The Text child is rewritten only for a non-empty string; otherwise the previous text
		// stays.
		if(str!=""){
			Transform obj = tips.transform.Find("Text");
			if (obj)
			{
				obj.gameObject.GetComponent<Text>().text = str;
			}
		}
		tips.SetActive(flag);
	}
	void InitAd(){
		DOGlobalAD.Singleton.LoadAllAd();
		DOGlobalAD.Singleton.ShowBannerAd();
		StatGame.Singleton.SetEvent("GameScene_ShowBannerAd", "level: " + currLevel);
		if (!isRetryLevel)
		{
			DOGlobalAD.Singleton.ReSetInterAdRefresh();
		}
	}
	public void ShowVideoAD(System.Action _action)
	{
		// With ads off the hint is shown directly instead of through the video callback.
		if (isShowAD) {
			DOGlobalAD.Singleton.ShowVideoAd(_action);
			StatGame.Singleton.SetEvent("GameScene_ShowVideoAD", "level: " + currLevel);
		}else{
			ShowHintForLevel(currLevel,true);
		}
	}
	// 游戏结束
	public void ShowInterstitialAD()
	{
		if (isShowAD) {
			DOGlobalAD.Singleton.ShowInterstitialAdForLevel(currLevel);
			StatGame.Singleton.SetEvent("GameScene_ShowInterstitialAD", "level: " + currLevel);
		}
	}
	void Update()
	{
		// Both flags stay set for the rest of the scene once raised, so the fade keeps running
		// every frame.
		if (isHideNewHint)
		{
			FadeToNewHint();
		}
		if (isHideHint)
		{
			FadeToHint();
		}
	}
	public int GetCurrLevel()
	{
		return currLevel;
	}
	// 重新开始
	void ReStart()
	{
		starNum = 0;
		m_isGameOver = false;
		gameOver.SetActive(false);
		SetLevelsDisable(false);
	}
	public void OnRetryButton(){
		StatGame.Singleton.SetNewHand(8, "GameFlow_Step_8_Retry");
		//重启刷新广告
		SoundControl.Singleton.PlayAudioByName("click");
		SelectLevel(currLevel);
		// A local variable, separate from the field; it only decides whether the retry
		// interstitial is logged.
		bool isShowAD = DOGlobalAD.Singleton.ShowInterstitialAdForRefresh(currLevel);
		isRetryLevel = true;
		if(isShowAD)
		{
			StatGame.Singleton.SetEvent("GameScene_RetryLevelShowInterstitialAd", "level: " + currLevel);
		}
	}
	public void NextLevel() 
	{
		StatGame.Singleton.SetNewHand(6, "GameFlow_Step_6_NextLevel");
		isRetryLevel = false;
		// GameManager advances the selection first, and currLevel is re-read so the event logs the
		// new level before the reload.
		GameManager.Singleton.SetNextLevel();
		currLevel = GameManager.Singleton.GetSelectLevel().level;
		SelectLevel(currLevel);
		StatGame.Singleton.SetEvent("GameScene_NextLevel", "level: " + currLevel);
	}
	public void PlayStarEffect(int star)
	{
		gameOver.GetComponent<GameOverUI>().PlayStarEffect(star);
	}
	public void MainScene()
	{
		StatGame.Singleton.SetNewHand(7, "GameFlow_Step_7_GoHome");
		isRetryLevel = false;
		SoundControl.Singleton.PlayAudioByName("click");
		rawIamgeControl.LoadSceneForName("MainScene");
		StatGame.Singleton.SetEvent("GameScene_GoHome", "level: " + currLevel);
	}
	public void GameOver()
	{
		gameOver.SetActive(true);
		StatGame.Singleton.SetEvent("GameScene_Success", "level: " + currLevel);
		StatGame.Singleton.SetEvent("GameScene_Success_Star", "star: " + starNum);
		StatGame.Singleton.SetNewHand(4, "GameFlow_Step_4_Success");
		//统计当前关卡
		StatGame.Singleton.FinishLevel("level_" + currLevel);
		// 设置关卡等级
		StatGame.Singleton.SetUserLevel(currLevel);
	}
	public void GameFail()
	{
		gameFailUI.GetComponent<GameFailUI>().ShowGameFail(true);
		StatGame.Singleton.SetEvent("GameScene_Fail", "level: " + currLevel);
		StatGame.Singleton.FailLevel("level_" + currLevel);
		StatGame.Singleton.SetNewHand(5, "GameFlow_Step_5_Fail");
	}
	// 设置结束
	public void SetGameOver(bool flag)
	{
		m_isGameOver = flag;
	}
	public void GameSuccess(bool flag)
	{
		// The game is marked over before branching, so a later TapElementCount will not start the
		// refresh poll. CancelInvoke stops a poll that is already running.
		m_isGameOver = true;
		if (flag)
		{
			GameOver();
		}else{
			GameFail();
		}
		CancelInvoke();
	}
	// 关卡
	public void SelectLevel(int level)
	{
		// The argument is not used. The reload creates a new GameScene whose Start reads the level
		// from GameManager.
		rawIamgeControl.LoadSceneForName("Scene1");
	}
	private void loadScene()
	{
		SceneManager.LoadScene("Scene1");
	}
	void Awake()
	{

		// Keeps the first instance. After a scene reload the old instance is destroyed, and
		// Unity's overloaded null check then treats it as null, so the new one can register.
		if (m_Singleton != null)
		{
			Destroy(this.gameObject);
			return;
		}
		m_Singleton = this;	
	}

	// 设置所有的关卡关闭
	private void SetLevelsDisable(bool disable)
	{
		// Levels are numbered from 1, e.g. LevelMax 50 covers "GameScene1" through "GameScene50".
		// Each ShowHintForLevel(…, false) also leaves isShowHint false whenever a level has
		// "Hint1".
		for ( int i = 0; i < LevelMax;i++)
		{
			int level = i+1;
			setLevelTollgate("GameScene" + level, false);
			ShowHintForLevel(level,false);
		}
	}
	// 设置对应的关卡开启
	private GameObject setLevelTollgate(string name, bool isUse)
	{
		// A missing child is skipped and null is returned.
		GameObject tollgateObj = getLevelTollgateByName(name);
		if (tollgateObj)
		{
			tollgateObj.SetActive(isUse);
		}
		return tollgateObj;
	}
	public void FadeToHint()
	{
		if(false == isShowHint)
		{
			return;
		}
		FadeToHintForName("Hint1");
	}
	public void FadeToNewHint()
	{
		if(false == isShowNewHint)
		{
			return;
		}
		FadeToHintForName("Hint");
	}
	public void FadeToHintForName(string sname)
	{
		GameObject hintNode = GetHintObjForName(currLevel,sname);
		if (hintNode)
		{
			// Children whose names contain "TextHint" fade through TextMesh and all others through
			// SpriteRenderer. The Lerp factor is fadeSpeed times deltaTime, e.g. 6 × 1/60 = 0.1,
			// so colour moves about 10% toward clear per frame at 60 fps. Below 0.05 alpha it
			// snaps to fully clear.
			foreach(Transform children in hintNode.transform) {
				string childName = children.gameObject.name;
				if(childName.IndexOf("TextHint") == -1)
				{
					SpriteRenderer spriteRenderer = hintNode.transform.Find(childName).gameObject.GetComponent<SpriteRenderer>();
					if (spriteRenderer.color.a < 0.05f)
					{
						spriteRenderer.color = Color.clear;
					}
					spriteRenderer.color = Color.Lerp(spriteRenderer.color, Color.clear, fadeSpeed * Time.deltaTime);
				}else{
					TextMesh mesh = hintNode.transform.Find(childName).gameObject.GetComponent<TextMesh>();
					if (mesh.color.a < 0.05f)
					{
						mesh.color = Color.clear;
					}
					mesh.color = Color.Lerp(mesh.color, Color.clear, fadeSpeed * Time.deltaTime);
				}
			}
		}
	}
	/// <summary>
	/// isShowHint changes only when the level actually has a "Hint1" node.
	/// </summary>
	private void ShowHintForLevel(int level,bool flag)
	{
		GameObject hintNode = GetHintObjForName(level,"Hint1");
		if (hintNode)
		{
			isShowHint = flag;
			hintNode.SetActive(flag);
		}
	}
	/// <summary>
	/// Walks tollgate / "GameScene" plus the level / "Hint" / hintName and returns null if any step
	/// is missing.
	/// </summary>
	private GameObject GetHintObjForName(int level,string hintName)
	{
		GameObject go = getLevelTollgateByName("GameScene" + level);
		if(go)
		{
			Transform obj = go.transform.Find("Hint");
			if(obj)
			{
				GameObject hintObj = obj.gameObject;
				if(hintObj)
				{
					Transform hintObj1 = hintObj.transform.Find(hintName);
					if (hintObj1)
					{
						GameObject hint = hintObj1.gameObject;
						if (hint)
						{
							return hint;
						}
					}
				}
			}
		}
		return null;
	}
	private bool IsNewHint(int level)
	{
		GameObject hint = GetHintObjForName(level,"Hint");
		if (hint)
		{
			return true;
		}
		return false;
	}
	private bool IsHint(int level)
	{
		GameObject hint = GetHintObjForName(level,"Hint1");
		if (hint)
		{
			return true;
		}
		return false;
	}
	private void ShowNewHintForLevel(int level,bool flag)
	{
		GameObject hintNode = GetHintObjForName(level,"Hint");
		if (hintNode)
		{
			hintNode.SetActive(flag);
		}
	}
	private GameObject getLevelTollgateByName(string name)
	{
		Transform obj = tollgate.transform.Find(name);
		if (obj)
		{
			return obj.gameObject;
		}
		return null;
	}
	public bool HideHint()
	{
		if(false == isShowHint)
		{
			return false;
		}
		isHideHint = true;
		return true;
	}
	public bool HideNewHint()
	{
		if(false == isShowNewHint)
		{
			return false;
		}
		isHideNewHint = true;
		return true;
	}
	public bool HideAllHint()
	{
		// Both calls run before combining, so neither flag setup is skipped by short-circuiting.
		bool hint1 = HideHint();
		bool hint2 = HideNewHint();
		return hint1||hint2;
	}
	public void ShowHint(){
		// ShowHintTips is passed as the video-ad callback; with ads off ShowVideoAD shows the hint
		// itself.
		ShowVideoAD(ShowHintTips);
	}
	public void ShowHintTips(){
		ShowHintForLevel(currLevel,true);
		StatGame.Singleton.SetEvent("GameScene_ShowHintTips", "level: " + currLevel);
		StatGame.Singleton.UseItem("hint",0,0);
	}
	private void InitTapElementCount()
	{
		// Counts only direct children: Board children tagged "Broken" plus prop children tagged
		// "Prop". E.g. 3 Broken and 2 Prop give 5.
		tapElementCountMax = 0;
		GameObject containerForBoard = GetTollGateForBoard();
		GameObject containerForProp = GetTollGateForProp();
		if (containerForBoard)
		{
			foreach (Transform children in containerForBoard.transform) {
				GameObject tmp = children.gameObject;
				if(tmp && tmp.CompareTag("Broken"))
				{
					tapElementCountMax++;
				}
			}
		}
		if (containerForProp)
		{
			foreach (Transform children in containerForProp.transform) {
				GameObject tmp = children.gameObject;
				if(tmp && tmp.CompareTag("Prop"))
				{
					tapElementCountMax++;
				}
			}
		}
		Debug.Log("InitTapElementCount: "+tapElementCountMax);
	}
	public void TapElementCount(){
		_tapElementCount++;
		Debug.Log("TapElementCount:"+_tapElementCount+": "+tapElementCountMax);
		// Once taps reach the maximum while the game is not over, ShowRefrshHint is scheduled
		// every tapElementShowRefresh seconds after an equal delay.
		if(_tapElementCount >= tapElementCountMax){
			if (!isGameOver())
			{
				InvokeRepeating("ShowRefrshHint",tapElementShowRefresh,tapElementShowRefresh);
			}
		}
		// The per-level click event is sent only above level 10. The general click event below is
		// sent for every level.
		if(currLevel > 10){
			StatGame.Singleton.SetEvent("GameScene_ClickLevel_"+currLevel, " : clickCount: "+_tapElementCount+ " CountMax: "+tapElementCountMax);
		}
		StatGame.Singleton.SetEvent("GameScene_Click", "level: " + currLevel+" : clickCount: "+_tapElementCount+ " CountMax: "+tapElementCountMax);
	}
	private GameObject GetTollGateForBoard()
	{
		Transform obj = tollGateGameObj.transform.Find("Board");
		if (obj != null)
		{
			GameObject childObj = obj.gameObject;
			if (childObj != null)
			{
				return childObj;
			}
		}
		return null;
	}
	private GameObject GetTollGateForProp()
	{
		Transform obj = tollGateGameObj.transform.Find("prop");
		if (obj != null)
		{
			GameObject childObj = obj.gameObject;
			if (childObj != null)
			{
				return childObj;
			}
		}
		return null;
	}
	private GameObject GetTollGateForHero()
	{
		Transform obj = tollGateGameObj.transform.Find("Hero");
		if (obj != null)
		{
			GameObject childObj = obj.gameObject;
			if (childObj != null)
			{
				return childObj;
			}
		}
		return null;
	}
	private void ShowRefrshHint(){
		// Checks the Hero container's direct children that have a Rigidbody2D. Any one at rest
		// (zero squared speed) shows the in-game hint and cancels the poll.
		foreach (Transform children in GetTollGateForHero().transform) {
          GameObject go = children.gameObject;
		  if(go)
		  {
			  Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
			  if(rb)
			  {
				Debug.Log("rb.velocity.sqrMagnitude： "+rb.velocity.sqrMagnitude+": "+(rb.velocity.sqrMagnitude <= 0));
				if (rb.velocity.sqrMagnitude <= 0)
				{
					gameingUI.GetComponent<GameingUI>().ShowHint(true);
					CancelInvoke();
				}
			  }
		  }
		}
	}
	/// <summary>
	/// Only regaining focus is forwarded to DOGlobalAD and logged.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
		if(hasFocus)
		{
			DOGlobalAD.Singleton.ApplicationFocus();
			StatGame.Singleton.SetEvent("GameScene_OnApplicationFocus", "level: " + currLevel);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{ 
		// Only the start of a pause is forwarded; resuming is ignored here.
		if(pauseStatus)
		{
			DOGlobalAD.Singleton.ApplicationPause();
			StatGame.Singleton.SetEvent("GameScene_OnApplicationPause", "level: " + currLevel);
		}
	}
}
