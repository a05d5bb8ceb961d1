/*
 * Fills the big-level selection screen: on Start each tile gets the matching entry of the player's
 * big-level list, and tiles beyond the list are hidden. GoLevelScene plays a click, fades to
 * LevelScene and logs the move.
 */
using UnityEngine;

// 大关卡选择界面
public class BigLevelScene : MonoBehaviour
{
	public RawIamgeControl rawIamgeControl;
	// 要刷新的列表
	public GameObject[] individuals;
	private static BigLevelScene m_Singleton;

	public static BigLevelScene Singleton
	{
		get
		{
			return m_Singleton;
		}
	}

	void Start()
	{
		TollgateInfo[] bigTollgateList = GameManager.Singleton.GetUserInfo().bigTollgateList;
		for (int i = 0; i < individuals.Length; i++)
		{
			if (i < bigTollgateList.Length)
			{
				individuals[i].GetComponent<BigLevelUI>().Setinfo(bigTollgateList[i]);
				individuals[i].SetActive(true);
			}
			else
			{
				individuals[i].SetActive(false);
			}
		}
	}
	public void GoLevelScene()
	{
		SoundControl.Singleton.PlayAudioByName("click");
		rawIamgeControl.LoadSceneForName("LevelScene");
		StatGame.Singleton.SetEvent("BigLevelScene_LevelScene", "LevelScene");
	}
	void Awake()
	{

		// A second copy destroys its own object and the first one stays.
		if (m_Singleton != null)
		{
			Destroy(this.gameObject);
			return;
		}
		m_Singleton = this;
	}
}
