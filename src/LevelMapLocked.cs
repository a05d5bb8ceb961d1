/*
 * Fills a locked level tile with its number and a native-size sprite from Resources; for example,
 * level 7 loads "level/level7".
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelMapLocked : MonoBehaviour
{
    public Text textLevel;
    public GameObject image;

    public void SetLevelInfo(TollgateInfo tinfo)
    {
        textLevel.text = tinfo.level.ToString();
        Image img = image.AddComponent(typeof(Image)) as Image;
        img.sprite = Resources.Load("level/level" + tinfo.level, typeof(Sprite)) as Sprite;
        img.SetNativeSize();
    }
}
