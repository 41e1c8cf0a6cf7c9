// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): signs in the user id of the setting GOOGLE_USER_ID; scores and the leaderboard only print.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        internal const string UserIdSetting = "GOOGLE_USER_ID";

        private sealed class LocalUser : ILocalUser
        {
            public string id { get; private set; } = "";

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in only reads the GOOGLE_USER_ID environment variable, with no Play Games
                // account and no network call; an unset or empty value counts as a failed sign-in.
                string userId = Environment.GetEnvironmentVariable(UserIdSetting);
                bool success = !string.IsNullOrEmpty(userId);
                id = success ? userId : "";
                Debug.Log("Play Games: sign-in " + (success ? userId : "failed"));
                callback(success);
            }
        }

        private static PlayGamesPlatform instance;
        private static ISocialPlatform previous;
        private readonly LocalUser user = new LocalUser();

        static PlayGamesPlatform()
        {
            StandIn.Engine.Resetting += () =>
            {
                if (instance != null && Social.Active == instance)
                {
                    Social.Active = previous;
                }
                instance = null;
                previous = null;
                DebugLogEnabled = false;
            };
        }

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>
        /// The configuration is ignored in this stub.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        /// <summary>
        /// Makes this platform the one UnityEngine.Social answers with.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            if (Social.Active != instance)
            {
                previous = Social.Active;
                Social.Active = instance;
            }
            return instance;
        }

        /// <summary>
        /// The score is not sent anywhere; the callback is always told the report succeeded, and it
        /// runs at once.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games: ReportScore " + score + " to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games: ShowLeaderboardUI " + leaderboardId);
        }
    }
}
