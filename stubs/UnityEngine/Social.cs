// Stand-in for the Unity engine: Social sign-in and achievements, with a local user made on this machine.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// Signs in at once with an id made on the first sign-in and kept in PlayerPrefs ("social_local_id").
        class LocalUser : ILocalUser
        {
            public string id { get; private set; } = "";
            public string userName { get; private set; } = "";
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                const string key = "social_local_id";
                if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetString(key, "local_" + Guid.NewGuid().ToString("N").Substring(0, 16));
                id = PlayerPrefs.GetString(key);
                userName = "Player_" + id.Substring(id.Length - 6);
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        static LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;

        /// A new start (Engine.Reset) is signed out; its sign-in takes the id of the install it loads.
        internal static void Reset() => user = new LocalUser();

        /// Fails while nobody has signed in.
        public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback) => callback?.Invoke(user.authenticated);
    }
}
