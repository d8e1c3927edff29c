/*
 * Runs the SDK as a game would from a console. It picks the host's platform, starts the platform
 * and runs one host frame, then prints the platform's ids. It prints a launch event and a custom
 * event with a payload, and bumps and saves a launch count in the "example" preference store.
 */
using System;
using Ixdalor.Ad;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the game's part: starts the SDK, sends its first events and counts its launches.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The host's platform: the editor unless one is named, for example Android.
            if (args.Length > 0)
            {
                // Enum.Parse matches names case-sensitively and also accepts numbers, so "Android"
                // and "11" both give Android; any other argument throws before the SDK starts.
                Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
            }

            Platform.Initialize();
            // One host frame right after Initialize, so any behaviour added by then runs its OnGUI
            // once.
            Host.RunFrame();

            Platform platform = Platform.Instance;
            Console.WriteLine("AppId: {0}", platform.AppId);
            Console.WriteLine("DUID: {0}", platform.DUID);
            Console.WriteLine("CurrentServerType: {0}", platform.CurrentServerType);
            Console.WriteLine("IsProduction: {0}", platform.IsProduction());

            AnalyticsEvent launch = new LaunchEvent();
            AnalyticsEvent custom = new CustomEvent("_STAGE_CLEAR") { UserId = "player-1" };
            custom.PutPayload("stage", "1");
            foreach (AnalyticsEvent e in new[] { launch, custom })
            {
                Console.WriteLine("Event {0}: request {1}, payload {2}", e.EventId, e.RequestId, JSONUtil.Serialize(e.Payload));
            }

            SharedPreferences prefs = new SharedPreferences("example");
            int launches = prefs.GetInt("launches") + 1;
            prefs.SetInt("launches", launches);
            prefs.Save();
            Console.WriteLine("Launches: {0}", launches);
        }
    }
}
