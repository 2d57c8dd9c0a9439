/*
 * Checks the rules under the jobs in isolation. Octopus.Move runs on a bare Octopus with no App.
 * MainPage's private CheckDeath, the Score setter and CurrentSpeed are reached by reflection on a
 * paused page, so no timer tick changes the state under test.
 */
using System;
using System.Linq;
using Runner;
using SecretsOfTheOcean;
using Xunit;
using static SecretsOfTheOcean.Tests.Play;

namespace SecretsOfTheOcean.Tests
{
    // The rules the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void OctopusMove_StepsOneOtherTentacleAndTurnsAtTheEnds()
        {
            // A bare Octopus needs no page, so Move can be stepped 2000 times quickly.
            Octopus octopus = new Octopus();
            Int32 last = -1;
            Int32[] rows = new Int32[2];
            for (int move = 0; move < 2000; move++)
            {
                // The state of each tentacle before the move, including its full length for the
                // current row.
                var before = octopus.Tentacles.Select(t => new { t.CurrentLength, t.CurrentMove, t.MoveTarget, Full = t.Length[t.MoveTarget] }).ToArray();
                octopus.Move();
                // The tentacles whose length changed in this move.
                Int32[] moved = Enumerable.Range(0, 4).Where(i => before[i].CurrentLength != octopus.Tentacles[i].CurrentLength).ToArray();

                Assert.Single(moved);
                // Exactly one tentacle moves, and never the one that moved last time.
                Assert.NotEqual(last, moved[0]);
                last = moved[0];
                var was = before[last];
                Tentacle now = octopus.Tentacles[last];
                // Example: Away at length 3 with Full 3 steps to 2 and turns Back. Back at length
                // 0 steps to 1 and turns Away.
                Boolean home = was.CurrentMove == Tentacle.Move.Back && was.CurrentLength == 0;
                // At full length it turns back, at home it turns out, in the same step.
                Boolean outward = was.CurrentMove == Tentacle.Move.Away ? was.CurrentLength != was.Full : home;
                Assert.Equal(was.CurrentLength + (outward ? 1 : -1), now.CurrentLength);
                Assert.Equal(outward ? Tentacle.Move.Away : Tentacle.Move.Back, now.CurrentMove);
                // Only tentacle 0 picks a row, and only as it leaves home.
                Assert.True(now.MoveTarget == was.MoveTarget || (last == 0 && home));
                // Counts tentacle 0's row after each move. The array has two entries, so a row
                // outside 0..1 would throw.
                rows[octopus.Tentacles[0].MoveTarget]++;
            }
            // Over 2000 moves both rows must be picked at least once.
            Assert.All(rows, count => Assert.True(count > 0));
        }

        [Fact]
        public void CheckDeath_OnlyTheTentacleAndRowThatReachThePositionKill()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            // Pausing stops the timer, so only the values set by this test reach CheckDeath.
            Phone.Tap(app, "game");
            Octopus octopus = Get<Octopus>(page, "octopus");
            // Tentacle and row that reach positions 0..5; nothing reaches the boat.
            Int32[,] reach = { { -1, -1 }, { 0, 0 }, { 0, 1 }, { 1, 0 }, { 2, 0 }, { 3, 0 } };

            for (int position = 0; position < 6; position++)
            {
                for (int t = 0; t < 4; t++)
                {
                    for (int row = 0; row < octopus.Tentacles[t].Length.Length; row++)
                    {
                        // With shortBy 1 the tentacle is one segment short of full, which must
                        // never kill.
                        for (int shortBy = 0; shortBy < 2; shortBy++)
                        {
                            // Every tentacle is reset, so only tentacle t can reach the position.
                            foreach (Tentacle tentacle in octopus.Tentacles)
                            {
                                tentacle.CurrentLength = 0;
                                tentacle.MoveTarget = 0;
                            }
                            octopus.Tentacles[t].MoveTarget = row;
                            octopus.Tentacles[t].CurrentLength = octopus.Tentacles[t].Length[row] - shortBy;
                            Set(page, "PlayerPosition", position);
                            // Starting from Paused, only CheckDeath can turn the phase into Death.
                            Set(page, "GamePhase", GamePhases.Paused);

                            typeof(MainPage).GetMethod("CheckDeath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(page, null);

                            // A kill needs full length and the matching tentacle and row, all
                            // three at once.
                            Boolean reaches = shortBy == 0 && reach[position, 0] == t && reach[position, 1] == row;
                            Assert.Equal(reaches ? GamePhases.Death : GamePhases.Paused, Get<GamePhases>(page, "GamePhase"));
                        }
                    }
                }
            }
        }

        [Fact]
        public void Score_AddsALifeAtEachMultipleOf200WhileFewerThanThree()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            Phone.Tap(app, "game");
            // Two lives and Path_18 hidden, so the bonus life must show it again.
            Set(page, "Lifes", 2);
            Phone.OnUIThread(() => ((System.Windows.UIElement)page.FindName("Path_18")).Visibility = System.Windows.Visibility.Collapsed);

            // Set off the UI thread, as the timer's ticks set it.
            Set(page, "Score", 199);
            // 199 is not a multiple of 200, so no life is added.
            Assert.Equal(2, Get<Int32>(page, "Lifes"));
            Set(page, "Score", 200);
            // 200 adds the third life.
            Assert.Equal(3, Get<Int32>(page, "Lifes"));
            Assert.True(Shows(app, "Path_18"));
            // 201 is not a multiple, and at 400 there are already three lives, so the count stays
            // at 3.
            Set(page, "Score", 201);
            Set(page, "Score", 400);
            Assert.Equal(3, Get<Int32>(page, "Lifes"));
            // The setter also updates the score on screen.
            Assert.Equal("400", Score(app));
        }

        [Fact]
        public void CurrentSpeed_ShrinksWithinEachHundred()
        {
            App app = FirstLaunch();
            MainPage page = Page(app);
            Phone.Tap(app, "game");
            // Each pair is a score and the expected CurrentSpeed. Within a hundred the speed drops
            // from 350 to 275 at 50 and to 202 at 99. It returns to 350 at 100, and 250 gives the
            // same 275 as 50.
            Int32[,] speeds = { { 0, 350 }, { 50, 275 }, { 99, 202 }, { 100, 350 }, { 250, 275 } };

            for (int i = 0; i < speeds.GetLength(0); i++)
            {
                Set(page, "Score", speeds[i, 0]);
                Assert.Equal(speeds[i, 1], Get<Int32>(page, "CurrentSpeed"));
            }
        }
    }
}
