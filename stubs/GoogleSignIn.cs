// Stand-in for the Google sign-in and leaderboard plug-in (SA.Android.GMS): no real sign-in and no
// server. The signed-in account is the one that the GOOGLE_ACCOUNT environment variable names, and
// nobody is signed in when it is unset. Submitted scores are said on the output and kept.
using System;
using System.Collections.Generic;

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInAccount
    {
    }

    public static class AN_GoogleSignIn
    {
        public static AN_GoogleSignInAccount GetLastSignedInAccount()
        {
            string name = Environment.GetEnvironmentVariable("GOOGLE_ACCOUNT");
            return name == null ? null : new AN_GoogleSignInAccount();
        }
    }
}

namespace SA.Android.GMS.Games
{
    public class AN_LeaderboardsClient
    {
        /// <summary>Each score submitted, as "leaderboard id: score".</summary>
        public List<string> Submitted = new List<string>();

        public void SubmitScore(string leaderboardId, long score, string scoreTag)
        {
            Submitted.Add(leaderboardId + ": " + score);
            Console.WriteLine("(leaderboard " + leaderboardId + " gets " + score + ")");
        }
    }

    public static class AN_Games
    {
        static readonly AN_LeaderboardsClient client = new AN_LeaderboardsClient();

        public static AN_LeaderboardsClient GetLeaderboardsClient()
        {
            return client;
        }
    }
}
