// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init succeeds; login signs in the user id of the setting FACEBOOK_USER_ID, or is cancelled without it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        internal const string UserIdSetting = "FACEBOOK_USER_ID";

        static FB()
        {
            StandIn.Engine.Resetting += () =>
            {
                IsInitialized = false;
                AccessToken.CurrentAccessToken = null;
            };
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // Permissions are ignored and the callback runs at once, inside this call, while the
            // Facebook SDK shows a login dialog and calls back later.
            string userId = Environment.GetEnvironmentVariable(UserIdSetting);
            AccessToken.CurrentAccessToken = string.IsNullOrEmpty(userId) ? null : new AccessToken(userId);
            Debug.Log("Facebook: login " + (IsLoggedIn ? userId : "cancelled"));
            callback?.Invoke(new LoginResult(AccessToken.CurrentAccessToken));
        }
    }
}
