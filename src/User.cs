/*
 * Stores the player's progress: the list of levels, the list of level groups, the current
 * selections and the highest reached level. InitTollgateInfo resets it to a fresh state with 50
 * levels and 5 groups, where only the first of each is open and selected. getAllStars totals stars
 * across the leading run of completed levels.
 */
using UnityEngine;

public class User : MonoBehaviour {
    [SerializeField]
    public int currBigLevel;

    [SerializeField]
    public int currLevelMax;

    [SerializeField]
    public int selectLevel;

    [SerializeField]
    public TollgateInfo selectBigLevelInfo;

    [SerializeField]
    public TollgateInfo selectLevelInfo;

    [SerializeField]
    public TollgateInfo[] tollgateList;

    [SerializeField]
    public TollgateInfo[] bigTollgateList;

    public int getAllStars()
    {
        int s = 0;
        for (int i =0;i < tollgateList.Length;i++)
        {
            TollgateInfo t = tollgateList[i];
            // The sum stops at the first incomplete level. For complete, complete, incomplete,
            // complete, only the first two add their currStar.
            if (t.isComplete)
            {
                s += t.currStar;
            }
            else
            {
                break;
            }
        }
        return s;
    }

    public void InitTollgateInfo()
    {
        // tollgateList must be set, by this method or by serialization, before getAllStars runs.
        tollgateList = NewTollgateList(50);
        bigTollgateList = NewTollgateList(5);
        selectLevel = 1;
        selectLevelInfo = tollgateList[0];
        currBigLevel = 1;
        selectBigLevelInfo = bigTollgateList[0];
        currLevelMax = 1;
    }

    // 关卡 1..count，只开启第一关
    private TollgateInfo[] NewTollgateList(int count)
    {
        TollgateInfo[] list = new TollgateInfo[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = new TollgateInfo();
            list[i].level = i + 1;
            // Only the first entry is open. Entries are numbered from 1 in their level field.
            list[i].isOpen = i == 0;
        }
        return list;
    }

    void Start () {
	}
}
