/*
 * Shows an unlocked level's number, earned stars and sprite. On tap it records the level as
 * selected, then calls LevelScene's GoLevelScene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelMapUnlock : MonoBehaviour
{
    public Text textLevel;
    private TollgateInfo tinfo;

    public GameObject[] stars;
    public GameObject image;

    private int StarNumMax = 3; 

    void Start()
    {

    }

    public void SetLevelInfo(TollgateInfo info)
    {
        tinfo = info;
        SetStar(tinfo.currStar);
        SetLevel(tinfo.level);
        Image img = image.AddComponent(typeof(Image)) as Image;
        img.sprite = Resources.Load("level/level" + info.level,typeof(Sprite)) as Sprite;
        img.SetNativeSize();
}

    /// <summary>
    /// Relies on SetLevelInfo having run first, since tinfo is set only there.
    /// </summary>
    public void GoLevelScene()
    {
        GameManager.Singleton.SetSelectLevel(tinfo);
        LevelScene.Singleton.GoLevelScene();
        StatGame.Singleton.SetEvent("LevelScene_SelectLevel", "level: " + tinfo.level);
    }

    void SetStar(int num)
    {
        // Turns on the first num star objects; for example, num 2 shows stars[0] and stars[1] and
        // hides stars[2]. The stars array needs at least three entries.
        for (int i = 0; i < StarNumMax; i++)
        {
            if (i < num)
                stars[i].SetActive(true);
            else
                stars[i].SetActive(false);
        }
    }

    void SetLevel(int num)
    {
        textLevel.text = num.ToString();
    }
}
