/*
 * Fills a locked big-level card: the star limit, the level range as "min-max", and a sprite loaded
 * from Resources at "biglevel/level" plus the level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigLevelLocked : MonoBehaviour
{
    public Text textStars;
    public Text textLevel;
    public GameObject image;

    public void SetLevelInfo(TollgateInfo tinfo)
    {
        textStars.text = "" + tinfo.GetStarLimit();
        textLevel.text = "" + tinfo.GetMinLevel() + "-" + tinfo.GetMaxLevel();
        Image imageC = image.AddComponent(typeof(Image)) as Image;
        // The sprite path uses tinfo.level, so level 2 loads "biglevel/level2"; if no such sprite
        // exists the cast yields null.
        imageC.sprite = Resources.Load("biglevel/level" + tinfo.level, typeof(Sprite)) as Sprite;
        imageC.SetNativeSize();
    }
}
