// Stand-in for the Google Play Games sign-in service behind UnityEngine.Social: signs in and
// prints what it is shown or sent.
using System;

namespace UnityEngine
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: signed in");
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: achievement " + achievementID + " at " + progress);
            callback(true);
        }

        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");
    }
}
