// Stand-in for the DAP rating dialog (AppRater) and rank service (DuRank): no dialog or page
// opens and nothing is sent; each call is logged, and DuRank keeps the scores reported.
using System.Collections.Generic;
using UnityEngine;

namespace DAP
{
    public static class AppRater
    {
        public static void SetFirstShowTime(int time) => Debug.Log("AppRater first show time: " + time);

        public static void ShowRatingDialog() => Debug.Log("AppRater shows the rating dialog");
    }

    public static class DuRank
    {
        static readonly List<string> scores = new List<string>();

        public static void ReportData(string userName, int score)
        {
            scores.Add(userName + " " + score);
            Debug.Log("DuRank reported: " + userName + " " + score);
        }

        public static void GoToRankPage() => Debug.Log("DuRank rank page: " + string.Join(", ", scores));
    }
}
