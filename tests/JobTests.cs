/*
 * Plays the jobs of the game through App and its MainPage. Most tests run in real time and poll
 * with WaitFor until the timer's effects show. The octopus tests call StepByHand first and then
 * drive each step with page.Tick(null), so the number of ticks is exact. Private page state such
 * as the octopus, PlayerPosition and GamePhase is read and written by reflection through Play.Get
 * and Play.Set.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using Runner;
using SecretsOfTheOcean;
using Xunit;
using static SecretsOfTheOcean.Tests.Play;

namespace SecretsOfTheOcean.Tests
{
    // The jobs, played through App, the frame and MainPage as the runner joins them.
    public class JobTests
    {
        [Fact]
        public void Launch_ShowsTheGameAndSavesTheDefaults()
        {
            App app = FirstLaunch();

            // The frame is the root visual and holds a MainPage.
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.Equal("0", Score(app));
            Assert.All(Lights, light => Assert.True(Shows(app, light)));
            // Launch saves both defaults: the Console view and the sound on.
            Assert.Equal(ViewModes.Console, IsolatedStorageSettings.ApplicationSettings["View"]);
            Assert.Equal(true, IsolatedStorageSettings.ApplicationSettings["Sound"]);
            // The timer ticks: the octopus reaches out.
            WaitFor(() => ShownSegments(app).Length > 0);
        }

        [Fact]
        public void Octopus_EachTickExtendsOneOtherTentacleBySegment()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            // From here the timer no longer advances the game, so only the explicit Tick calls
            // below move it.
            StepByHand(app);

            page.Tick(null);
            string[] first = ShownSegments(app);
            // Each Tick(null) is one game step, the same work a timer tick does.
            page.Tick(null);
            string[] second = ShownSegments(app);

            // No tentacle is at full length yet, so each tick adds one segment, and never to the
            // same tentacle twice running.
            Assert.Single(first);
            Assert.Contains(first[0], FirstSegments);
            Assert.Equal(2, second.Length);
            Assert.All(second, segment => Assert.Contains(segment, FirstSegments));
        }

        [Fact]
        public void Octopus_DiverDivesAfterTwentyTicksUnlessTentacleZeroBlocks()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            Tentacle zero = Get<Octopus>(page, "octopus").Tentacles[0];
            StepByHand(app);

            // The loop runs 21 ticks (0 through 20), one more than the dive threshold, yet he is
            // still at Slots[0].
            for (int tick = 0; tick <= 20; tick++)
            {
                page.Tick(null);
            }
            Assert.True(Shows(app, "Path_16"));
            // Puts tentacle 0 at full stretch on row 0 and moving Away; with it blocking, the tick
            // leaves PlayerPosition at 0.
            zero.MoveTarget = 0;
            zero.CurrentMove = Tentacle.Move.Away;
            zero.CurrentLength = zero.Length[0];
            page.Tick(null);
            Assert.Equal(0, Get<Int32>(page, "PlayerPosition"));

            // With tentacle 0 back home, the next tick lets the diver dive to Slots[1].
            zero.CurrentLength = 0;
            page.Tick(null);

            Assert.True(Shows(app, "Path_28"));
        }

        [Fact]
        public void Diver_MovesWithRightAndLeftOnlyInRun()
        {
            App app = FirstLaunch();

            for (int position = 1; position <= 5; position++)
            {
                Phone.Tap(app, "right");
                // After each Right exactly one slot is shown, and it is the one for the new
                // position.
                Assert.Equal(new[] { Slots[position] }, Slots.Where(slot => Shows(app, slot)));
            }
            // Walks back from 4 to 0. At position 0, Math.Max checks Slots[1] instead.
            for (int position = 4; position >= 0; position--)
            {
                Phone.Tap(app, "left");
                // Left at 1 without treasure stays at 1.
                Assert.True(Shows(app, Slots[Math.Max(position, 1)]));
            }
            // Paused, so Right leaves him at Slots[1] instead of moving him to Slots[2].
            Phone.Tap(app, "game");
            Phone.Tap(app, "right");
            Assert.True(Shows(app, "Path_28"));
            Assert.False(Shows(app, "Path_27"));
        }

        [Fact]
        public void Treasure_RightAtFivePicksItUpForAPoint()
        {
            App app = FirstLaunch();

            // Five taps reach Slots[5]; the sixth, at position 5, takes the treasure.
            Right(app, 6);

            WaitFor(() => Score(app) == "1");
            Assert.True(Shows(app, "Path_24"));
            Assert.True(Shows(app, "Path_31"));
            Assert.False(Shows(app, "Path_Arm"));
        }

        [Fact]
        public void Boat_LeftAtOneWithTreasureScoresThreeAndDropsIt()
        {
            App app = FirstLaunch();
            Right(app, 6);
            WaitFor(() => Score(app) == "1");
            // Back in Run, Left moves him again.
            WaitFor(() =>
            {
                // Taps are repeated until one moves him, because Left only acts once play is back
                // in Run. Path_20 is Slots[4].
                Phone.Tap(app, "left");
                return Shows(app, "Path_20");
            });
            // Three more taps bring him from position 4 to position 1.
            Phone.Tap(app, "left");
            Phone.Tap(app, "left");
            Phone.Tap(app, "left");
            Assert.True(Shows(app, "Path_22"));

            // Left at position 1 while carrying treasure: the score goes from 1 to 4, three points
            // for the boat.
            Phone.Tap(app, "left");

            WaitFor(() => Shows(app, "Path_15"));
            WaitFor(() => Score(app) == "4");
            WaitFor(() =>
            {
                // Keeps tapping Right until he leaves Slots[0]; Path_22 then stays hidden, so the
                // treasure is gone.
                Phone.Tap(app, "right");
                return !Shows(app, "Path_16");
            });
            Assert.False(Shows(app, "Path_22"));
        }

        [Fact]
        public void Death_TakesALifeAndPutsTheDiverBackInTheBoat()
        {
            App app = FirstLaunch();

            // At 1, tentacle 0 reaches him on its first full stretch.
            Phone.Tap(app, "right");

            // The death sequence: Path_38 and Path_39 show, Path_18 goes, then he is back at
            // Path_16 with both frames cleared.
            WaitFor(() => Shows(app, "Path_38"));
            WaitFor(() => Shows(app, "Path_39"));
            WaitFor(() => !Shows(app, "Path_18"));
            WaitFor(() => Shows(app, "Path_16") && !Shows(app, "Path_38") && !Shows(app, "Path_39"));
            // Of the three Lights, Path_17 remains and Path_18 is lost, which is one life taken.
            Assert.True(Shows(app, "Path_17"));
            Assert.False(Shows(app, "Path_18"));
        }
    }
}
