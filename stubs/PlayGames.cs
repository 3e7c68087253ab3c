// Stand-in for Google Play Games, reached through Unity's Social API and PlayGamesPlatform. Sign-in
// succeeds only when the environment variable PLAY_GAMES_ACCOUNT names an account; achievement
// progress, steps and event counts are kept per id for the run and printed.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                Social.progress[achievementID] = progress;
                Console.WriteLine($"achievement {achievementID} progress {progress}");
            }
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements:");
            foreach (KeyValuePair<string, double> achievement in progress)
            {
                Console.WriteLine($"  {achievement.Key} progress {achievement.Value}");
            }
            foreach (KeyValuePair<string, int> achievement in PlayGamesPlatform.Instance.steps)
            {
                Console.WriteLine($"  {achievement.Key} steps {achievement.Value}");
            }
        }

        internal static void Clear()
        {
            localUser.authenticated = false;
            progress.Clear();
            PlayGamesPlatform.Instance.steps.Clear();
            PlayGamesPlatform.Instance.Events.counts.Clear();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            string account = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
            authenticated = !string.IsNullOrEmpty(account);
            Console.WriteLine(authenticated ? $"signed in as {account}" : "sign-in failed: no account");
            callback(authenticated);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        public readonly EventsClient Events = new EventsClient();

        // Social is always served by this stand-in, so there is nothing to switch on.
        public static void Activate()
        {
        }

        /// <summary>
        /// Steps are counted and the callback gets true even when no user is signed in; the real
        /// plugin refuses and reports false then.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            this.steps[achievementID] = this.steps.GetValueOrDefault(achievementID) + steps;
            Console.WriteLine($"achievement {achievementID} steps {this.steps[achievementID]}");
            callback(true);
        }
    }

    public class EventsClient
    {
        public readonly Dictionary<string, int> counts = new Dictionary<string, int>();

        public void IncrementEvent(string eventID, int steps)
        {
            counts[eventID] = counts.GetValueOrDefault(eventID) + steps;
            Console.WriteLine($"event {eventID} count {counts[eventID]}");
        }
    }
}
