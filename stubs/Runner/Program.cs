// Stand-in for the phone's part: starts the game as the phone does, then taps the button each
// typed line names and prints what the screen shows; end of input closes the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using SecretsOfTheOcean;

namespace Runner
{
    public static class Phone
    {
        private static readonly string[] Buttons = { "left", "right", "game", "sound", "screen" };

        // Creates the app on the UI thread, raises Launching and navigates to the first page.
        public static App Launch()
        {
            App app = null;
            OnUIThread(() =>
            {
                app = new App();
                PhoneApplicationService.Current.OnLaunching();
                app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
            return app;
        }

        // Runs the action on the UI thread, after all that is queued there, and waits for it.
        public static void OnUIThread(Action action)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public static FrameworkElement Page(App app)
        {
            return (FrameworkElement)app.RootFrame.Content;
        }

        // "left" taps LeftButton, and so on.
        public static void Tap(App app, string button)
        {
            OnUIThread(() => ((Button)Page(app).FindName(char.ToUpperInvariant(button[0]) + button.Substring(1) + "Button")).OnClick());
        }

        // The score, then the names of the visible elements.
        public static string Screen(App app)
        {
            string screen = null;
            OnUIThread(() =>
            {
                List<string> names = new List<string>();
                AddVisible(app.RootVisual, names);
                screen = ((TextBlock)Page(app).FindName("ScoreLabel")).Text + ": " + string.Join(" ", names);
            });
            return screen;
        }

        private static void AddVisible(object element, List<string> names)
        {
            UIElement shown = element as UIElement;
            if (shown == null || shown.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }
            if (shown is FrameworkElement && ((FrameworkElement)shown).Name != null)
            {
                names.Add(((FrameworkElement)shown).Name);
            }
            if (shown is Panel)
            {
                ((Panel)shown).Children.ForEach(c => AddVisible(c, names));
            }
            if (shown is ContentControl)
            {
                AddVisible(((ContentControl)shown).Content, names);
            }
        }

        public static void Main()
        {
            App app = Launch();
            Console.WriteLine(Screen(app));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim().ToLowerInvariant();
                if (Buttons.Contains(line))
                {
                    Tap(app, line);
                }
                Console.WriteLine(Screen(app));
            }
            OnUIThread(() => PhoneApplicationService.Current.OnClosing());
        }
    }
}
