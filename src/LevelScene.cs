/*
 * Fills the level list of the selected big level. Start takes its levels from GameManager, fills
 * up to ListMax slots through LevelMapUI and hides the rest, shows collected against total stars,
 * and starts the banner ad. Buttons reload "BigLevelScene" or "Scene1" through rawIamgeControl,
 * and the first instance becomes Singleton in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

// 大关卡选择界面
public class LevelScene : MonoBehaviour
{
	/// <summary>
	/// Number of slots filled; individuals must hold at least this many entries.
	/// </summary>
	private int ListMax = 10;
	public Text textStrs;
	public RawIamgeControl rawIamgeControl;
	private User userPlayer;
	// 要刷新的列表
	public GameObject[] individuals;
	private static LevelScene m_Singleton;

	public static LevelScene Singleton
	{
		get
		{
			return m_Singleton;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
	void Start()
	{
		userPlayer = GameManager.Singleton.GetUserInfo();
		InitBigLevelList();
		// 加载
		InitAd();
	}
	void InitAd(){
		DOGlobalAD.Singleton.LoadAllAd();
		DOGlobalAD.Singleton.ShowBannerAd();
	}
	// 初始化大关卡的List
	void InitBigLevelList()
	{
		TollgateInfo[] tollgateList = GameManager.Singleton.GetSelectBigLevelAllLevel();
		for (int i = 0; i < ListMax; i++)
		{
			// E.g. 7 levels fill slots 0–6 and hide 7–9; levels beyond the tenth are not shown.
			if (i < tollgateList.Length)
			{
				individuals[i].GetComponent<LevelMapUI>().Setinfo(tollgateList[i]);
				individuals[i].SetActive(true);
			}
			else
			{
				individuals[i].SetActive(false);
			}
		}
		SetStarText();
	}
	// 设置星星数
	private void SetStarText()
	{
		// Stars the user has collected over all stars available, e.g. "25/150".
		textStrs.text = GameManager.Singleton.GetUserInfo().getAllStars() + "/" + GameManager.Singleton.GetAllStars();
	}
	public void GoHome()
	{
		SoundControl.Singleton.PlayAudioByName("click");
		rawIamgeControl.LoadSceneForName("BigLevelScene");
		StatGame.Singleton.SetEvent("LevelScene_GoHome", "GoHome");
	}
	public void GoLevelScene()
	{
		SoundControl.Singleton.PlayAudioByName("click");
		rawIamgeControl.LoadSceneForName("Scene1");
		StatGame.Singleton.SetEvent("LevelScene_BigLevel", "BigLevel");
	}
	void Awake()
	{

		// A later duplicate destroys its own GameObject and keeps the existing Singleton.
		if (m_Singleton != null)
		{
			Destroy(this.gameObject);
			return;
		}
		m_Singleton = this;
	}
	/// <summary>
	/// Forwards only focus gain to DOGlobalAD.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
		if(hasFocus)
		{
			DOGlobalAD.Singleton.ApplicationFocus();
		}
	}
	/// <summary>
	/// Forwards only the start of a pause.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{ 
		if(pauseStatus)
		{
			DOGlobalAD.Singleton.ApplicationPause();
		}
	}
}
