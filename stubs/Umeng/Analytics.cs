// Stand-in for the Umeng analytics service: nothing is sent; each call logs what it records.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start() => Debug.Log("Analytics started");

        public static void SetLogEnabled(bool value) => Debug.Log("Analytics log: " + value);

        public static void Event(string eventId, string label) => Debug.Log("Event " + eventId + ": " + label);
    }

    public static class GA
    {
        public static void StartLevel(string level) => Debug.Log("GA start " + level);

        public static void FinishLevel(string level) => Debug.Log("GA finish " + level);

        public static void FailLevel(string level) => Debug.Log("GA fail " + level);

        public static void Use(string item, int amount, double price) => Debug.Log("GA use " + item + " x" + amount + " at " + price);

        public static void SetUserLevel(int level) => Debug.Log("GA user level " + level);
    }
}
