using System;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using Runner;
using SecretsOfTheOcean;
using Xunit;

// The tests share the stand-in's one UI thread, Application and settings store.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecretsOfTheOcean.Tests
{
    // Plays the game as the runner does and reads its screen.
    internal static class Play
    {
        public static readonly string[] Lights = { "Path_16", "Path_17", "Path_18" };
        public static readonly string[] Slots = { "Path_16", "Path_28", "Path_27", "Path_26", "Path_20", "Path_29" };
        public static readonly string[] FirstSegments = { "Path_1", "Path_5", "Path_4", "Path_7" };
        public static readonly string[] Segments = { "Path_1", "Path_14", "Path_19", "Path_2", "Path_43", "Path_0", "Path_5", "Path_3", "Path_8", "Path_10", "Path_13", "Path_4", "Path_6", "Path_9", "Path_11", "Path_7", "Path_12", "Path0" };

        // A first launch: the saved settings are cleared before the page reads them.
        public static App FirstLaunch()
        {
            if (Application.Current == null)
            {
                // The store under a folder of the tests' own, not the player's.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Directory.CreateTempSubdirectory().FullName);
                Phone.OnUIThread(() => new App());
            }
            IsolatedStorageSettings.ApplicationSettings.Clear();
            return Phone.Launch();
        }

        // Stops the page's timer right after launch, before its first tick, so that a test can run
        // the ticks of play itself.
        public static void StepByHand(App app)
        {
            Phone.Tap(app, "game");
            Set(Page(app), "GamePhase", GamePhases.Run);
        }

        public static MainPage Page(App app)
        {
            return (MainPage)app.RootFrame.Content;
        }

        public static string[] Shown(App app)
        {
            return Phone.Screen(app).Split(' ');
        }

        public static bool Shows(App app, string name)
        {
            return Shown(app).Contains(name);
        }

        public static string Score(App app)
        {
            return Phone.Screen(app).Split(':')[0];
        }

        public static string[] ShownSegments(App app)
        {
            return Shown(app).Where(Segments.Contains).ToArray();
        }

        // Polls until the condition holds, failing after a generous time-out.
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(waited.Elapsed.TotalSeconds < seconds, "timed out");
                Thread.Sleep(5);
            }
        }

        public static void Right(App app, int taps)
        {
            for (int i = 0; i < taps; i++)
            {
                Phone.Tap(app, "right");
            }
        }

        public static T Get<T>(object page, string name)
        {
            return (T)Member(page, name, null);
        }

        public static void Set(object page, string name, object value)
        {
            Member(page, name, value);
        }

        // A private field or property of the page, read or (with a value) written.
        private static object Member(object page, string name, object value)
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            FieldInfo field = page.GetType().GetField(name, Private);
            if (field == null)
            {
                PropertyInfo property = page.GetType().GetProperty(name, Private);
                if (value != null)
                {
                    property.SetValue(page, value);
                }
                return property.GetValue(page);
            }
            if (value != null)
            {
                field.SetValue(page, value);
            }
            return field.GetValue(page);
        }
    }
}
