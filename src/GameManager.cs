/*
 * Keeps the single player record for all scenes: the first instance survives scene loads and loads
 * the save, or makes and saves a new one, and every change to the selected level, big level or
 * completion is written back at once. Levels are numbered from 1, so level n sits at
 * tollgateList[n - 1], and a big level maps to the slice between its min and max level.
 */
using UnityEngine;

/**
关卡、选择和玩家进度
 */
public class GameManager : MonoBehaviour
{
	private static GameManager m_Singleton;
	private User userPlayer;

	public static GameManager Singleton
	{
		get
		{
			return m_Singleton;
		}
	}

	void Awake()
	{
		if (m_Singleton != null)
		{
			Destroy(this.gameObject);
			return;
		}
		m_Singleton = this;
		DontDestroyOnLoad(this.gameObject);
		userPlayer = SaveGameData.GetUserInfo();
		if (userPlayer == null)
		{
			userPlayer = new User();
			userPlayer.InitTollgateInfo();
			SaveGameData.SetUserInfo(userPlayer);
		}
	}

	public User GetUserInfo()
	{
		return userPlayer;
	}

	public int GetAllLevelMax()
	{
		return userPlayer.tollgateList.Length;
	}

	public int GetAllStars()
	{
		// The most stars the game offers: three per level, so 50 levels give 150.
		return userPlayer.tollgateList.Length * 3;
	}

	public TollgateInfo GetSelectLevel()
	{
		return userPlayer.selectLevelInfo;
	}

	public void SetSelectLevel(TollgateInfo tinfo)
	{
		userPlayer.selectLevelInfo = tinfo;
		userPlayer.selectLevel = tinfo.level;
		SaveGameData.SetUserInfo(userPlayer);
	}

	public void SelectBigLevel(TollgateInfo tinfo)
	{
		userPlayer.selectBigLevelInfo = tinfo;
		userPlayer.currBigLevel = tinfo.level;
		SaveGameData.SetUserInfo(userPlayer);
	}

	// 当前大关卡的所有关卡
	public TollgateInfo[] GetSelectBigLevelAllLevel()
	{
		return GetLevelsForBigLevel(userPlayer.selectBigLevelInfo);
	}

	public int GetAllStarForBigLevel(int bigLevel)
	{
		int s = 0;
		foreach (TollgateInfo t in GetLevelsForBigLevel(userPlayer.bigTollgateList[bigLevel - 1]))
		{
			s += t.currStar;
		}
		return s;
	}

	private TollgateInfo[] GetLevelsForBigLevel(TollgateInfo bigLevel)
	{
		int min = bigLevel.GetMinLevel();
		int max = bigLevel.GetMaxLevel();
		// Inclusive range, 1-based: min 11 and max 20 copy 10 entries starting at index 10.
		TollgateInfo[] list = new TollgateInfo[max - min + 1];
		System.Array.Copy(userPlayer.tollgateList, min - 1, list, 0, list.Length);
		return list;
	}

	// 完成当前关卡：保存最好星数，开启下一关和达到星数的大关卡
	public void SetCompleteLevel(int star)
	{
		TollgateInfo tinfo = userPlayer.selectLevelInfo;
		tinfo.isComplete = true;
		// Only a better score replaces the stored stars.
		if (star > tinfo.currStar)
		{
			tinfo.currStar = star;
		}
		if (tinfo.level < userPlayer.tollgateList.Length)
		{
			// Indexing by the finished level's own number picks the next level; the last level
			// opens nothing.
			userPlayer.tollgateList[tinfo.level].isOpen = true;
			if (userPlayer.currLevelMax < tinfo.level + 1)
			{
				userPlayer.currLevelMax = tinfo.level + 1;
			}
		}
		int allStars = userPlayer.getAllStars();
		foreach (TollgateInfo big in userPlayer.bigTollgateList)
		{
			// Big levels are only ever opened here, never closed.
			if (allStars >= big.GetStarLimit())
			{
				big.isOpen = true;
			}
		}
		SaveGameData.SetUserInfo(userPlayer);
	}

	public void SetNextLevel()
	{
		int level = userPlayer.selectLevelInfo.level;
		// On the last level the selection stays unchanged.
		if (level < userPlayer.tollgateList.Length)
		{
			SetSelectLevel(userPlayer.tollgateList[level]);
		}
	}
}
