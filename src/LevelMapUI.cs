/*
 * Picks which of two child views stands for a level tile, based on the level's isOpen flag: the
 * unlocked view with stars or the locked view.
 */
using UnityEngine;

public class LevelMapUI : MonoBehaviour
{
    public GameObject unlock;
    public GameObject locked;

    private User userPlayer;
    void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        userPlayer = GameManager.Singleton.GetUserInfo();
    }

    /// <summary>
    /// Info goes only to the view being shown, so the hidden one keeps whatever it had before.
    /// </summary>
    void SetLevelUNLock(bool flag, TollgateInfo tinfo)
    {
        if (flag)
        {
            unlock.SetActive(true);
            unlock.GetComponent<LevelMapUnlock>().SetLevelInfo(tinfo);
            locked.SetActive(false);
        }
        else
        {
            unlock.SetActive(false);
            locked.SetActive(true);
            locked.GetComponent<LevelMapLocked>().SetLevelInfo(tinfo);
        }
    }

    public void Setinfo(TollgateInfo tinfo)
    {
        SetLevelUNLock(tinfo.isOpen, tinfo);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
