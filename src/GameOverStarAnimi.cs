using UnityEngine;

/**
成功时，单个星星的播放动画触发外部接收，达到脚步声战胜
 */
public class GameOverStarAnimi : MonoBehaviour
{
    private int starCount;
    public void StarKeyPoint(int star)
    {
        Utils.Vibrator.Singleton.setVibrator();
        starCount++;
        string soundName = "star" + starCount;
        Debug.Log("starSound"+soundName);
        SoundControl.Singleton.PlayAudioByName(soundName);
        GameScene.Singleton.PlayStarEffect(star);
    }
    // Start is called before the first frame update
    void Start()
    {
        starCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
