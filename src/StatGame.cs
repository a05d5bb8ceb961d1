/*
 * Persistent analytics wrapper around the Umeng Analytics and GA calls. Awake keeps the first
 * instance as the singleton across scenes, and Start enables analytics logging. SetNewHand sends a
 * one-time event for each tutorial step: SaveGameData records that the step was sent, so the event
 * goes out only once per saved index.
 */
using UnityEngine;
using Umeng;
public class StatGame : MonoBehaviour {

    private static StatGame m_Singleton;
    public static StatGame Singleton
    {
        get
        {
            return m_Singleton;
        }
    }

    // Use this for initialization
    void Start () {
        Analytics.Start();
        Analytics.SetLogEnabled(true);
    }

    public void StartLevel(string level)
    {
        GA.StartLevel(level);
    }

    public void FinishLevel(string level)
    {
        GA.FinishLevel(level);
    }

    public void FailLevel(string level)
    {
        GA.FailLevel(level);
    }

    public void SetNewHand(int count,string eventstr)
    {
        if (!SaveGameData.GetNewHandData(count))
        {
            // The label is sent as the literal string shown.
            SetEvent(eventstr, "fist");
            SaveGameData.SetNewHandData(count, true);
        }
    }

    public void SetEvent(string eventstr , string label)
    {
        Analytics.Event(eventstr, label);
    }

    public void UseItem(string name, int amount, int price)
    {
        GA.Use(name, amount, price);
    }

    public void SetUserLevel(int level)
    {
        GA.SetUserLevel(level);
    }

    void Awake()
    {
        // Later copies destroy themselves so that only one instance forwards events.
        if (m_Singleton != null)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        m_Singleton = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
}
