/*
 * Holds the data for one level or level group: ids, star counts and open or complete flags. It
 * also derives level ranges and star thresholds from level. Each group spans ten levels. The star
 * threshold comes from a table that rises by 24 per group.
 */
using UnityEngine;

public class TollgateInfo : MonoBehaviour {
    [SerializeField]
    public int id;
    [SerializeField]
    public int level;
    [SerializeField]
    public string image;

    public int starLimit;

    [SerializeField]
    public int currStar;
    [SerializeField]
    public bool isOpen;
    [SerializeField]
    public bool isComplete;

    public int GetMinLevel()
    {
        // Example: level 3 covers levels 21 to 30, from (3-1)×10+1 up to 3×10.
        return (level-1) * 10 + 1;
    }

    public int GetMaxLevel()
    {
        return level * 10;
    }

    public int GetMaxStar()
    {
        return 30;
    }

    public int[] limitLevel = { 0, 24, 48, 72, 96, 120, 144, 168, 192, 216, 240, 264, 288, 312, 336, 360, 384, 408, 432, 456, 480, 504, 528, 552, 576, 600, 624, 648, 672, 696, 720, 744, 768, 792, 816, 840, 864, 888, 912, 936, 960, 984, 1008, 1032, 1056, 1080, 1104, 1128, 1152, 1176, 1200, 1224, 1248, 1272, 1296, 1320, 1344, 1368, 1392, 1416, 1440, 1464, 1488, 1512, 1536, 1560, 1584, 1608, 1632, 1656, 1680, 1704 };



    public int GetStarLimit()
    {
        // level must be at least 1, because a lower value gives a negative index. Levels 1 to 72
        // read the table, so level n needs 24×(n-1), for example 48 for level 3. Level 73 and
        // above return 10000.
        int _l = level - 1;
        if (_l < limitLevel.Length)
        {
            return limitLevel[_l];
        }
        else
        {
            return 10000;
        }
        
    }
}
