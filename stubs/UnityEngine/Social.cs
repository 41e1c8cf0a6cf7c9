// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the active platform (Google Play Games once
// activated) answers; before that, sign-in fails.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Sign-in and score reports always fail here. Unity's default local platform accepts both.
        /// </summary>
        private sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser
            {
                get { return this; }
            }

            public string id
            {
                get { return "0"; }
            }

            public void Authenticate(Action<bool> callback)
            {
                callback(false);
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                callback(false);
            }
        }

        public static ISocialPlatform Active { get; set; } = new NoPlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
