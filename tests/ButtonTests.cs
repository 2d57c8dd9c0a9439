/*
 * Drives the Game, Sound and Screen buttons through Phone taps and checks the result on the text
 * that Phone.Screen returns, on private page state read by reflection, and on
 * IsolatedStorageSettings. The first four tests share one in-process App that is reset by
 * FirstLaunch. The last test starts the runner twice as separate processes over one settings
 * folder, so the second launch reads what the first one saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xna.Framework.Audio;
using Runner;
using SecretsOfTheOcean;
using Xunit;
using static SecretsOfTheOcean.Tests.Play;

namespace SecretsOfTheOcean.Tests
{
    // The Game, Sound and Screen buttons, and the settings they save.
    public class ButtonTests
    {
        [Fact]
        public void Game_PausesAndResumes()
        {
            App app = FirstLaunch();
            // Waits for at least one drawn segment, so the pause is checked on a game whose timer
            // is already ticking.
            WaitFor(() => ShownSegments(app).Length >= 1);

            Phone.Tap(app, "game");
            // A tick already under way may still draw.
            Thread.Sleep(400);
            // Screen snapshot taken after the settle delay; a second snapshot a second later must
            // match it exactly.
            string paused = Phone.Screen(app);
            Thread.Sleep(1000);
            Assert.Equal(paused, Phone.Screen(app));
            // While paused, Right is ignored, so the diver stays in Slots[0].
            Phone.Tap(app, "right");
            Assert.True(Shows(app, "Path_16"));

            // A second Game tap resumes play, so Right now moves him to Slots[1].
            Phone.Tap(app, "game");
            Phone.Tap(app, "right");
            Assert.True(Shows(app, "Path_28"));
            string[] segments = ShownSegments(app);
            // A change in the shown segments proves the timer ticks again after resuming.
            WaitFor(() => !ShownSegments(app).SequenceEqual(segments));
        }

        [Fact]
        public void Game_AfterTheLastLifeStartsANewGame()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            // One life left, so the coming death is the last one.
            Set(page, "Lifes", 1);
            // At position 1, tentacle 0 reaches him, as the Death test relies on.
            Phone.Tap(app, "right");
            WaitFor(() => Shows(app, "Path_38"));

            // With no life left the animation runs on past its end.
            WaitFor(() => Get<Int32>(page, "PhaseCounter") > 9);
            // Path_39 and Path_38 keep alternating, so the animation does not stop after one pass.
            WaitFor(() => Shows(app, "Path_39"));
            WaitFor(() => Shows(app, "Path_38"));
            // After a death with lives left, Path_16 comes back (see the Death test), but here it
            // stays hidden.
            Assert.False(Shows(app, "Path_16"));

            Phone.Tap(app, "game");

            // A tick under way as he taps may still draw one frame.
            WaitFor(() => !Shows(app, "Path_38") && !Shows(app, "Path_39"));
            // The reset matches a first launch: all Lights shown, score 0 and three lives.
            Assert.All(Lights, light => Assert.True(Shows(app, light)));
            Assert.Equal("0", Score(app));
            Assert.Equal(3, Get<Int32>(page, "Lifes"));
        }

        [Fact]
        public void Sound_SwitchesTheTickSoundAndSavesTheChoice()
        {
            App app = FirstLaunch();
            // The page's private tick sound, read by reflection so that its state can be polled
            // directly.
            SoundEffectInstance tick = Get<SoundEffectInstance>(Page(app), "TickSound");
            WaitFor(() => tick.State == SoundState.Playing);

            Phone.Tap(app, "sound");

            // The choice is saved at once on the tap, before the sound has even stopped.
            Assert.Equal(false, IsolatedStorageSettings.ApplicationSettings["Sound"]);
            WaitFor(() => tick.State == SoundState.Stopped);
            // Polls every 5 ms for 1.5 s, so any timer tick that restarted the sound would fail
            // the test.
            Stopwatch silent = Stopwatch.StartNew();
            while (silent.ElapsedMilliseconds < 1500)
            {
                Assert.Equal(SoundState.Stopped, tick.State);
                Thread.Sleep(5);
            }

            Phone.Tap(app, "sound");

            Assert.Equal(true, IsolatedStorageSettings.ApplicationSettings["Sound"]);
            WaitFor(() => tick.State == SoundState.Playing);
        }

        [Fact]
        public void Screen_SwitchesBetweenFullAndConsoleAndSavesTheView()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            // Skip(2) leaves Game, Sound and Screen, the only buttons whose left margin changes.
            string[] buttons = { "LeftButton", "RightButton", "GameButton", "SoundButton", "ScreenButton" };

            // Launch saves Console as the view, so this first tap switches to Full.
            Phone.Tap(app, "screen");

            Assert.False(Shows(app, "Background"));
            // Full scales GameCanvas by 0.93 on X; Console is checked below on Y at 0.52.
            Assert.Equal(0.93, ((CompositeTransform)((Canvas)page.FindName("GameCanvas")).RenderTransform).ScaleX);
            // Full gives every button a border of 3 and the last three a left margin of 120;
            // Console gives 0 and 75.
            Assert.All(buttons, b => Assert.Equal(3, ((Button)page.FindName(b)).BorderThickness.Left));
            Assert.All(buttons.Skip(2), b => Assert.Equal(120, ((Button)page.FindName(b)).Margin.Left));
            Assert.Equal(ViewModes.Full, IsolatedStorageSettings.ApplicationSettings["View"]);

            Phone.Tap(app, "screen");

            Assert.True(Shows(app, "Background"));
            Assert.Equal(0.52, ((CompositeTransform)((Canvas)page.FindName("GameCanvas")).RenderTransform).ScaleY);
            Assert.All(buttons, b => Assert.Equal(0, ((Button)page.FindName(b)).BorderThickness.Left));
            Assert.All(buttons.Skip(2), b => Assert.Equal(75, ((Button)page.FindName(b)).Margin.Left));
            Assert.Equal(ViewModes.Console, IsolatedStorageSettings.ApplicationSettings["View"]);
        }

        [Fact]
        public void NextLaunch_OpensInTheSavedViewWithTheSavedSound()
        {
            // One fresh folder for both runs, so the second launch restores what the first one
            // saved.
            string store = Directory.CreateTempSubdirectory().FullName;

            // Input is newline-separated button names. The first run switches the view to Full and
            // the sound off.
            string first = Run(store, "screen\nsound\n");
            // Sound was restored off, so this tap saves it on.
            string second = Run(store, "sound\n");

            // The first output line is the first screen. The spaces around the name match it as a
            // whole word in the space-separated list. Background is shown at the default Console
            // view and hidden after restoring Full.
            Assert.Contains(" Background ", first.Split('\n')[0]);
            Assert.DoesNotContain(" Background ", second.Split('\n')[0]);
            // The settings file under the store folder; its lines hold tab-separated fields, as
            // the checks below read them.
            string saved = File.ReadAllText(Path.Combine(store, "IsolatedStore", "SecretsOfTheOcean", "ApplicationSettings"));
            Assert.Contains("Sound\tSystem.Boolean", saved);
            Assert.Contains("\tTrue", saved);
            Assert.Contains("\tFull", saved);
        }

        // Starts the runner in a new process with its own settings store, as a user starts it again.
        private static string Run(string store, string input)
        {
            // Runs the runner's own assembly under dotnet.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Phone).Assembly.Location)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // The runner keeps its settings store under this folder.
            start.Environment["XDG_DATA_HOME"] = store;
            using (Process runner = Process.Start(start))
            {
                runner.StandardInput.Write(input);
                // Closing stdin ends the input, so the runner can reach its end and exit.
                runner.StandardInput.Close();
                // Reading all output before waiting keeps a full output pipe from blocking the
                // child before it exits.
                string output = runner.StandardOutput.ReadToEnd();
                // Allows up to 60 s for an exit, and the exit code must be 0.
                Assert.True(runner.WaitForExit(60000));
                Assert.Equal(0, runner.ExitCode);
                return output;
            }
        }
    }
}
