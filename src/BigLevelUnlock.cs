/*
 * Fills an unlocked big-level card with the stars earned against the maximum, the level range and
 * a sprite from "biglevel/level" plus the level number. It keeps the info so that a tap in
 * GoLevelScene can select that big level in GameManager and switch scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigLevelUnlock : MonoBehaviour
{
    public Text textStars;
    public Text textLevel;
    public GameObject image;
    private TollgateInfo tinfo;
    void Start()
    {

    }
    public void SetLevelInfo(TollgateInfo info)
    {
        // Stored for GoLevelScene, so this must run before that button can work.
        tinfo = info;
        Debug.Log("info.levelinfo.level" + info.level);
        int starNum = GameManager.Singleton.GetAllStarForBigLevel(info.level);
        // Shows earned stars over the maximum, e.g. 12 earned of 30 gives "12/30".
        textStars.text = "" + starNum + "/" + tinfo.GetMaxStar();
        textLevel.text = "" + tinfo.GetMinLevel() + "-" + tinfo.GetMaxLevel();
        Image imageC = image.AddComponent(typeof(Image)) as Image;
        imageC.sprite = Resources.Load("biglevel/level" + info.level, typeof(Sprite)) as Sprite;
        imageC.SetNativeSize();
    }
    public void GoLevelScene()
    {
        // The selection is stored in GameManager before the scene change, so the next scene reads
        // the chosen big level.
        GameManager.Singleton.SelectBigLevel(tinfo);
        BigLevelScene.Singleton.GoLevelScene();
        StatGame.Singleton.SetEvent("BigLevelScene_SelectLevel", "level: " + tinfo.level);
    }
}
