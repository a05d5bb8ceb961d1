/*
 * Gives the current Unix time in seconds by default, or in milliseconds when bflag is false.
 */
using UnityEngine;

public class TimeUtil : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static long GetTimeStamp(bool bflag = true)
    {
        var ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long timeStamp;
        if(bflag)
        {
            // Convert.ToInt64 rounds to the nearest value rather than truncating, so 1.5 s elapsed
            // gives 2.
            timeStamp = System.Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            timeStamp = System.Convert.ToInt64(ts.TotalMilliseconds);
        }

        return timeStamp;
    }
}
