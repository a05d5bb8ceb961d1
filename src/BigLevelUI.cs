/*
 * Shows one big-level slot as either its unlocked or its locked panel, chosen by tinfo.isOpen. The
 * info is handed to the component on the panel that stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigLevelUI : MonoBehaviour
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
    /// Exactly one of the two panels ends up active. The chosen panel's component gets the level
    /// data.
    /// </summary>
    private void SetLevelUNLock(bool flag, TollgateInfo tinfo)
    {
        if (flag)
        {
            // The panel is activated before its component is filled.
            unlock.SetActive(true);
            unlock.GetComponent<BigLevelUnlock>().SetLevelInfo(tinfo);
            locked.SetActive(false);
        }
        else
        {
            unlock.SetActive(false);
            locked.SetActive(true);
            locked.GetComponent<BigLevelLocked>().SetLevelInfo(tinfo);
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
