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
    }

    void Start () {
	}
}
