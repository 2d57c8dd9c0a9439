/*
 * Runs a single-screen handheld-style game: a player light steps along six slots toward a treasure
 * while four tentacles extend and retract, and the player must carry the treasure back to the boat
 * without being caught. A System.Threading.Timer calls Tick, which branches on GamePhase (Run,
 * PickUp, Death, Boat) and uses PhaseCounter to step through each phase's frames, re-arming the
 * timer's period as it goes. The left and right button handlers change PlayerPosition and
 * GamePhase directly, so game state is shared between the timer thread and the UI thread. Every
 * visual change is queued to the UI thread with Dispatcher.BeginInvoke, and Draw renders
 * tentacles, player and bag from that state. CheckDeath matches the player's slot against two
 * lookup tables to enter Death, and the view mode and sound switch are kept in isolated storage
 * settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Resources;
using System.Windows.Media;

namespace SecretsOfTheOcean
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Fields
        /// <summary>
        /// Created stopped in the constructor; every phase change re-arms it with Change(dueTime,
        /// period), and its callbacks run on thread pool threads rather than the UI thread.
        /// </summary>
        private Timer GameTimer;

        /// <summary>
        /// Each sound is loaded once from an embedded resource and replayed through the same
        /// instance.
        /// </summary>
        private SoundEffectInstance BoatSound;
        private SoundEffectInstance DeathSound;
        private SoundEffectInstance TickSound;

        /// <summary>
        /// Selects which branch of Tick runs; the button handlers and CheckDeath move it to PickUp,
        /// Boat or Death, and Tick moves it back to Run.
        /// </summary>
        private GamePhases GamePhase;
        /// <summary>
        /// Reset to 0 on every entry to a phase; in Run it only serves to hold the player at slot 0
        /// until it passes 20.
        /// </summary>
        private Int32 PhaseCounter;//Each phase could take several steps, each step = tick
        /// <summary>
        /// Decremented at the first Death step; the Score setter uses it as the index of the life
        /// light to show before incrementing it.
        /// </summary>
        private Int32 Lifes;//Also is seens as current boat slot
        private Int32 score;//Score

        /// <summary>
        /// Set on entering PickUp and cleared after Boat and Death; only with it set does a left
        /// press from slot 1 reach the boat, and Draw shows the bag from it.
        /// </summary>
        private Boolean HasTreasure;//Grabed treasure or not
        /// <summary>
        /// Ranges 0 to 5, with 0 meaning waiting at the boat; it indexes TentaclePlayerPositions,
        /// TargetPlayerPositions, PlayerSlots and PlayerBags.
        /// </summary>
        private Int32 PlayerPosition;//Where is player
        private Int32 BeginDelayCounter;//Wait before start after death

        //Tentacle by player position
        private Int32[] TentaclePlayerPositions = new Int32[] 
        { 
            -1,//0 - nowhere
            0,//1 - Left Up
            0,//2 - Left Down
            1,//3 - Left Deck
            2,//4 - Stern Up
            3//5 - Stern Down
        };

        //Will it grab player
        private Int32[] TargetPlayerPositions = new Int32[] 
        { 
            -1,//0 - Moving
            0,//1 - Left Up
            1,//2 - Left Down
            0,//3 - Left Deck
            0,//4 - Stern Up
            0//5 - Stern Down
        };

        /// <summary>
        /// Indexed by PlayerPosition; entry 0 is Path_16, the same element as Players[0], so slot 0
        /// and the first life light share one shape.
        /// </summary>
        private UIElement[] PlayerSlots;//Lights of player
        /// <summary>
        /// Entry 0 is null because slot 0 never carries a bag; Draw starts its bag loop at index 1.
        /// </summary>
        private UIElement[] PlayerBags;//Each player has its own bag
        /// <summary>
        /// Two animation frames of three elements each; ShowDeathAnim shows one row and hides the
        /// other.
        /// </summary>
        private UIElement[,] DeathAnimPhases;
        /// <summary>
        /// The three life lights; Start shows all three, and ShiftAvailablePlayers and the Score
        /// setter change them.
        /// </summary>
        private UIElement[] Players;

        /// <summary>
        /// Four tentacles; tentacle 0 has two drawing rows chosen by its MoveTarget (three and four
        /// elements), the others use only row 0.
        /// </summary>
        private Octopus octopus;
        /// <summary>
        /// Overwritten from settings in the constructor before the game starts.
        /// </summary>
        private Boolean SoundEnabled = true;

        /// <summary>
        /// Starts at the enum's default value; SetView returns early when asked for that same mode,
        /// leaving the XAML layout unchanged.
        /// </summary>
        private ViewModes CurrentView;
        #endregion

        #region Properties
        private Int32 Score
        {
            get { return score; }
            // Gives a life each time the score crosses a multiple of 200, for as long as Lifes <
            // 3. For example, going from 199 to 200 gives 0 != 1, so a life is added; going from
            // 200 to 201 does not. The light at the old Lifes index is shown through the dispatcher.
            set
            {
                //if score >= 200, 400 or 600, add life
                if (score / 200 != value / 200 && Lifes < 3)
                {
                    // Copies Lifes so the queued lambda shows the light at the index before the
                    // increment; capturing Lifes itself would read it after Lifes++ has run.
                    Int32 Light = Lifes;
                    Dispatcher.BeginInvoke(() => { Players[Light].Visibility = System.Windows.Visibility.Visible; });
                    Lifes++;
                }

                score = value;
                // The lambda reads the field when it runs on the UI thread, so the label shows the
                // score at that moment.
                Dispatcher.BeginInvoke(() => { ScoreLabel.Text = score.ToString(); });
                
            }
        }

        /// <summary>
        /// Timer period in milliseconds, falling within each block of 100 points and resetting at
        /// the next; with integer division Score 0 gives 350, Score 50 gives 275, Score 99 gives
        /// 202 and Score 100 gives 350 again.
        /// </summary>
        private Int32 CurrentSpeed
        {
            get { return 350 - 150 * (Score % 100) / 100; }
        }
        #endregion

        public MainPage()
        {
            InitializeComponent();

            // Applies to every SoundEffect instance the page plays.
            SoundEffect.MasterVolume = 0.2f;

            //Audio init
            TickSound = SoundEffect.FromStream(Application.GetResourceStream(new Uri("SecretsOfTheOcean;component/Sounds/Tick.wav", UriKind.Relative)).Stream).CreateInstance();
            BoatSound = SoundEffect.FromStream(Application.GetResourceStream(new Uri("SecretsOfTheOcean;component/Sounds/Boat.wav", UriKind.Relative)).Stream).CreateInstance();
            DeathSound = SoundEffect.FromStream(Application.GetResourceStream(new Uri("SecretsOfTheOcean;component/Sounds/Death.wav", UriKind.Relative)).Stream).CreateInstance();

            // Infinite due time and period keep the timer silent until Start calls Change.
            GameTimer = new Timer(Tick, null, Timeout.Infinite, Timeout.Infinite);

            #region Battle field init
            //With tentacles
            octopus = new Octopus();
            // Tentacle 0 row 0 has three elements and row 1 has four; Path_1 is the first element
            // of both rows.
            octopus.Tentacles[0].TentacleElements[0, 0] = Path_1;
            octopus.Tentacles[0].TentacleElements[0, 1] = Path_14;
            octopus.Tentacles[0].TentacleElements[0, 2] = Path_19;

            octopus.Tentacles[0].TentacleElements[1, 0] = Path_1;
            octopus.Tentacles[0].TentacleElements[1, 1] = Path_2;
            octopus.Tentacles[0].TentacleElements[1, 2] = Path_43;
            octopus.Tentacles[0].TentacleElements[1, 3] = Path_0;


            octopus.Tentacles[1].TentacleElements[0, 0] = Path_5;
            octopus.Tentacles[1].TentacleElements[0, 1] = Path_3;
            octopus.Tentacles[1].TentacleElements[0, 2] = Path_8;
            octopus.Tentacles[1].TentacleElements[0, 3] = Path_10;
            octopus.Tentacles[1].TentacleElements[0, 4] = Path_13;

            octopus.Tentacles[2].TentacleElements[0, 0] = Path_4;
            octopus.Tentacles[2].TentacleElements[0, 1] = Path_6;
            octopus.Tentacles[2].TentacleElements[0, 2] = Path_9;
            octopus.Tentacles[2].TentacleElements[0, 3] = Path_11;

            octopus.Tentacles[3].TentacleElements[0, 0] = Path_7;
            octopus.Tentacles[3].TentacleElements[0, 1] = Path_12;
            octopus.Tentacles[3].TentacleElements[0, 2] = Path0;

            // Draw only updates the row named by the current MoveTarget, so the other row keeps
            // whatever visibility it last had; row 1 starts hidden here.
            for (int i = 0; i < 4; i++)
            {
                octopus.Tentacles[0].TentacleElements[1, i].Visibility = System.Windows.Visibility.Collapsed;
            }

            PlayerSlots = new UIElement[] { Path_16, Path_28, Path_27, Path_26, Path_20, Path_29 };
            PlayerBags = new UIElement[] { null, Path_22, Path_25, Path_23, Path_21, Path_24 };
            DeathAnimPhases = new UIElement[2, 3];
            DeathAnimPhases[0, 0] = Path_38;
            DeathAnimPhases[0, 1] = Path_34;
            DeathAnimPhases[0, 2] = Path_37;

            DeathAnimPhases[1, 0] = Path_39;
            DeathAnimPhases[1, 1] = Path_35;
            DeathAnimPhases[1, 2] = Path_36;
            Players = new UIElement[] { Path_16, Path_17, Path_18 };
            #endregion

            // Defaults of Console view and sound on are written only when no "View" key exists
            // yet.
            IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;
            if (!Settings.Contains("View"))
            {
                Settings["View"] = ViewModes.Console;
                Settings["Sound"] = true;
                Settings.Save();
            }

            // SetView also writes the mode back to settings.
            SetView((ViewModes)Settings["View"]);
            SoundEnabled = (Boolean)Settings["Sound"];

            // The game begins running as soon as the page is constructed.
            Start();
        }

        /// <summary>
        /// Timer callback; the XNA FrameworkDispatcher.Update calls at start and end keep
        /// SoundEffect playback working outside an XNA game loop.
        /// </summary>
        public void Tick(object StatusInfo)
        {
            FrameworkDispatcher.Update();
            switch (GamePhase)
            {
                #region Run
                case GamePhases.Run:
                    #region Phases
                    if (SoundEnabled)
                    {
                        TickSound.Play();
                    }

                    //Game starts only if player don't move and tentacle completely in water
                    if (PhaseCounter > 20 && PlayerPosition == 0)
                    {
                        // After 20 ticks at slot 0, the player steps to slot 1 on any tick where
                        // tentacle 0 is not on row 0 at its full Length[0]; while it stays there,
                        // the player keeps waiting.
                        if (octopus.Tentacles[0].MoveTarget !=0 || octopus.Tentacles[0].CurrentLength != octopus.Tentacles[0].Length[0])
                        {
                            PlayerPosition++;
                        }
                    }

                    //Tentacles move
                    octopus.Move();
                    //Redraw battle field
                    Draw();

                    // If this switches to Death it also resets PhaseCounter, and the check below
                    // skips the increment so Death starts at step 0.
                    CheckDeath();
                    //Phase counter is used to start game
                    if (GamePhase == GamePhases.Run)
                    {
                        PhaseCounter++;
                    }
                    break;
                #endregion
                #endregion
                #region PickUp
                // Entered by a right press at slot 5; step 0 plays the boat sound and speeds the
                // timer, steps 0 to 2 show pickup frames, step 2 adds a point and runs one octopus
                // move and death check, and step 3 returns to Run.
                case GamePhases.PickUp:
                    if (PhaseCounter == 0)
                    {
                        //Player grabs treasure
                        if (SoundEnabled)
                        {
                            BoatSound.Play();
                        }
                        // Pickup frames run every 100 ms instead of the game speed.
                        GameTimer.Change(100, 100);
                    }

                    ShowPickup(PhaseCounter);

                    if (PhaseCounter == 3)
                    {
                        GamePhase = GamePhases.Run;
                        // At step 3 ShowPickup has no frame; PhaseCounter is left at 3, so Run
                        // keeps counting from there.
                        GameTimer.Change(100, CurrentSpeed);
                    }

                    if (PhaseCounter == 2)
                    {
                        //On step puller points to treasure, we add 1 point
                        Score += 1;

                        // The octopus keeps moving during the pickup, so a tentacle can still
                        // catch the player at slot 5 on this step.
                        octopus.Move();
                        Draw();
                        CheckDeath();
                    }

                    if (GamePhase == GamePhases.PickUp)
                    {
                        PhaseCounter++;
                    }
                    break;

                #endregion
                #region Death
                // Step 0 takes a life and draws the player hidden; steps 1 to 7 alternate two
                // frames every 500 ms; step 8 resets to Run. With Lifes at 0 the second branch
                // always matches, so the animation repeats until GameButton starts a new game.
                case GamePhases.Death:
                    if (PhaseCounter == 0)
                    {
                        Lifes--;

                        if (SoundEnabled)
                        {
                            TickSound.Stop();
                            DeathSound.Play();
                        }

                        // First frame after 200 ms, then one every 500 ms.
                        GameTimer.Change(200, 500);

                        // HidePickUp runs before InitDeathAnim and Draw, and BeginInvoke runs
                        // queued lambdas in order, so the tentacle lengths forced in InitDeathAnim
                        // are set before Draw's lambda reads them.
                        HidePickUp();
                        InitDeathAnim();
                        Draw();
                        PhaseCounter++;
                    }
                    else if (PhaseCounter < 8 || Lifes == 0)
                    {
                        // Step 1 gives frame 0, step 2 frame 1, step 3 frame 0, and so on.
                        ShowDeathAnim((PhaseCounter - 1) % 2);

                        if (PhaseCounter == 2)
                        {
                            // Life lights shift one slot at step 2 and another at step 4.
                            ShiftAvailablePlayers(0);
                        }

                        if (PhaseCounter == 4)
                        {
                            ShiftAvailablePlayers(1);
                        }
                        PhaseCounter++;
                    }
                    else
                    {
                        // Put the player back at slot 0 without treasure and resume at once at the
                        // current speed.
                        HideDeathAnim();

                        PlayerPosition = 0;
                        HasTreasure = false;
                        GamePhase = GamePhases.Run;
                        PhaseCounter = 0;
                        GameTimer.Change(0, CurrentSpeed);
                    }
                    break;
                #endregion
                #region Boat
                // Entered by a left press at slot 1 while holding treasure; step 0 adds a point
                // and draws the player at slot 0, steps 1 and 2 play the boat frames and add a
                // point each, and step 3 returns to Run, so one trip scores 3 on top of the pickup
                // point.
                case GamePhases.Boat:
                    if (PhaseCounter == 0)
                    {
                        if (SoundEnabled)
                        {
                            TickSound.Stop();
                            BoatSound.Play();
                        }

                        //Player reached boat, we add 1 point)
                        Score += 1;

                        // Boat frames run every 400 ms.
                        GameTimer.Change(400, 400);
                        InitBoatAnim();
                        Draw();
                        PhaseCounter++;
                    }
                    else if (PhaseCounter < 3)
                    {
                        // Step 1 shows the boat element and step 2 hides it.
                        ShowBoatAnim(PhaseCounter);
                        if (SoundEnabled)
                        {
                            BoatSound.Play();
                        }
                        //2 points during motion animation
                        Score += 1;
                        PhaseCounter++;
                    }
                    else
                    {
                        // Dropping the treasure here means the next trip needs a new pickup.
                        HideBoatAnim();

                        HasTreasure = false;
                        GamePhase = GamePhases.Run;
                        PhaseCounter = 0;
                        GameTimer.Change(0, CurrentSpeed);
                    }
                    break;
                #endregion
            }
            FrameworkDispatcher.Update();
        }

        private void InitBoatAnim()
        {
            
        }

        /// <summary>
        /// Path_15 is visible on odd phases, so phase 1 shows it and phase 2 hides it.
        /// </summary>
        private void ShowBoatAnim(Int32 Phase)
        {
            Dispatcher.BeginInvoke(() =>
            {
                //Boat motion animation
                Path_15.Visibility = Phase % 2 == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            });
        }

        private void HideBoatAnim()
        {
            Dispatcher.BeginInvoke(() =>
            {
                Path_15.Visibility = System.Windows.Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Each call moves one life light up, reading Lifes when the lambda runs; after a death
        /// from 3 to 2 lives, phase 0 shows light 0 and hides light 1, then phase 1 shows light 1
        /// and hides light 2, leaving lights 0 and 1 on.
        /// </summary>
        private void ShiftAvailablePlayers(Int32 Phase)
        {
            Dispatcher.BeginInvoke(() =>
            {
                //This to animate lifes when player dies and lose life
                if (Lifes > 0 && Phase == 0)
                {
                    Players[0].Visibility = System.Windows.Visibility.Visible;
                    Players[1].Visibility = System.Windows.Visibility.Collapsed;
                }
                //Its a little complicated :-( because lights order in battlefield is from left to right, but in stats display is from up to down
                if (Lifes > 1 && Phase == 1)
                {
                    Players[1].Visibility = System.Windows.Visibility.Visible;
                    Players[2].Visibility = System.Windows.Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Shows three fixed death elements and raises tentacles 1 and 2 to at least lengths 2 and
        /// 1; the lengths change on the UI thread when this lambda runs.
        /// </summary>
        private void InitDeathAnim()
        {
            Dispatcher.BeginInvoke(() =>
            {
                Path_40.Visibility = System.Windows.Visibility.Visible;
                Path_32.Visibility = System.Windows.Visibility.Visible;
                Path_33.Visibility = System.Windows.Visibility.Visible;

                //Tentacles will push player back from flag, so they must have some length
                if (octopus.Tentacles[1].CurrentLength < 2)
                {
                    octopus.Tentacles[1].CurrentLength = 2;
                }

                if (octopus.Tentacles[2].CurrentLength < 1)
                {
                    octopus.Tentacles[2].CurrentLength = 1;
                }
            });
        }

        /// <summary>
        /// Only phases 0 and 1 have frames; any other value changes nothing.
        /// </summary>
        private void ShowDeathAnim(Int32 Phase)
        {
            Dispatcher.BeginInvoke(() =>
            {
                switch (Phase)
                {
                    //by phase we show/hide different icons with stars and stones, to achive animation effect
                    case 0:
                        for (int i = 0; i < 3; i++)
                        {
                            DeathAnimPhases[0, i].Visibility = System.Windows.Visibility.Visible;
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            DeathAnimPhases[1, i].Visibility = System.Windows.Visibility.Collapsed;
                        }
                        break;
                    case 1:
                        for (int i = 0; i < 3; i++)
                        {
                            DeathAnimPhases[0, i].Visibility = System.Windows.Visibility.Collapsed;
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            DeathAnimPhases[1, i].Visibility = System.Windows.Visibility.Visible;
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Clears both frames and the three elements InitDeathAnim showed; Start also calls it so a
        /// new game never begins mid-animation.
        /// </summary>
        private void HideDeathAnim()
        {
            Dispatcher.BeginInvoke(() =>
            {
                //Reset to "not animated"
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        DeathAnimPhases[i, j].Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                Path_40.Visibility = System.Windows.Visibility.Collapsed;
                Path_32.Visibility = System.Windows.Visibility.Collapsed;
                Path_33.Visibility = System.Windows.Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Shows the pickup marker when the player reaches slot 5; the check skips a write if it is
        /// already visible.
        /// </summary>
        private void InitPickUp()
        {
            Dispatcher.BeginInvoke(() =>
            {
                if (Path_31.Visibility != System.Windows.Visibility.Visible)
                {
                    Path_31.Visibility = System.Windows.Visibility.Visible;
                }
            });
        }

        /// <summary>
        /// Frame 0 swaps the marker for the arm, frame 1 swaps the arm for Path_24 (the slot 5 bag
        /// in PlayerBags) and Path_30, and frame 2 hides Path_30 and restores the marker; phase 3
        /// has no case.
        /// </summary>
        private void ShowPickup(Int32 Phase)
        {
            Dispatcher.BeginInvoke(() =>
            {
                switch (Phase)
                {
                    case 0:
                        Path_31.Visibility = System.Windows.Visibility.Collapsed;
                        Path_Arm.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case 1:
                        Path_Arm.Visibility = System.Windows.Visibility.Collapsed;
                        Path_24.Visibility = System.Windows.Visibility.Visible;
                        Path_30.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case 2:
                        Path_30.Visibility = System.Windows.Visibility.Collapsed;
                        Path_31.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            });
        }

        /// <summary>
        /// Called on every left press, at death and at Start, so pickup elements never stay visible
        /// once the player leaves slot 5.
        /// </summary>
        private void HidePickUp()
        {
            Dispatcher.BeginInvoke(() =>
            {
                if (Path_31.Visibility != System.Windows.Visibility.Collapsed)
                {
                    Path_31.Visibility = System.Windows.Visibility.Collapsed;
                }
                Path_Arm.Visibility = System.Windows.Visibility.Collapsed;
                Path_30.Visibility = System.Windows.Visibility.Collapsed;
            });
        }

        //Left button acts
        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks during PickUp, Death, Boat or Paused are ignored.
            if (GamePhase != GamePhases.Run)
            {
                return;
            }
            // At slot 0 a left press does nothing.
            if (PlayerPosition > 0)
            {
                //If movement is possible
                if (PlayerPosition > 1)
                {
                    // From slot 2 to 5 the player steps one slot left; at slot 1 without treasure
                    // nothing moves.
                    PlayerPosition--;
                }
                //Or player could get boat
                else if (HasTreasure)
                {
                    // Slot 0 is drawn right away, and Tick runs the Boat phase from step 0 on its
                    // next call.
                    PlayerPosition = 0;
                    GamePhase = GamePhases.Boat;
                    PhaseCounter = 0;
                }

                HidePickUp();
                Draw();
                // The new slot may already hold a fully extended tentacle, so the catch is checked
                // now rather than on the next tick.
                CheckDeath();
            }
        }

        //Right button acts
        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks outside Run are ignored.
            if (GamePhase != GamePhases.Run)
            {
                return;
            }

            //If movement is possible
            if (PlayerPosition < 5)
            {
                // For example, from slot 4 a press moves to 5 and shows the pickup marker; the
                // next press starts PickUp.
                PlayerPosition++;
                
                //Check if player is on pick up slot
                if (PlayerPosition == 5)
                {
                    InitPickUp();
                }

                Draw();

                CheckDeath();
            }
            //Or player could get treasure
            else
            {
                // A press at slot 5 starts PickUp each time, whether or not HasTreasure is already
                // set.
                GamePhase = GamePhases.PickUp;
                PhaseCounter = 0;
                HasTreasure = true;
            }
        }

        private void Start()
        {
            // Lifes is set to 3 before Score is reset, so the Score setter's life check (Lifes <
            // 3) cannot grant a life when an old score such as 250 drops to 0.
            Lifes = 3;
            HasTreasure = false;
            Score = 0;
            PlayerPosition = 0;
            BeginDelayCounter = 0;
            Dispatcher.BeginInvoke(() =>
            {
                Players[0].Visibility = System.Windows.Visibility.Visible;
                Players[1].Visibility = System.Windows.Visibility.Visible;
                Players[2].Visibility = System.Windows.Visibility.Visible;
            });
            GamePhase = GamePhases.Run;
            PhaseCounter = 0;

            HideBoatAnim();
            HideDeathAnim();
            HidePickUp();
            // Timer is started after all state is reset, so the first tick sees a fresh game.
            Draw();
            //Start battlefield movements in 500 ms
            GameTimer.Change(500, CurrentSpeed);
        }

        //Check is player will be grabbed by tentacle
        private void CheckDeath()
        {
            // Slot 0 maps to -1, so the player is never caught at the boat; slots 1 and 2 use
            // tentacle 0, slots 3, 4 and 5 use tentacles 1, 2 and 3.
            Int32 TentacleId = TentaclePlayerPositions[PlayerPosition];
            if (TentacleId == -1)
            {
                return;
            }
            // Catch when the tentacle is at the full length of its current row and that row is the
            // one the slot requires; slot 2 needs tentacle 0 on row 1 at Length[1], slot 1 needs
            // it on row 0 at Length[0].
            if (octopus.Tentacles[TentacleId].CurrentLength == octopus.Tentacles[TentacleId].Length[octopus.Tentacles[TentacleId].MoveTarget]
                && octopus.Tentacles[TentacleId].MoveTarget == TargetPlayerPositions[PlayerPosition])
            {
                GamePhase = GamePhases.Death;
                PhaseCounter = 0;
            }
        }

        //Update battle field and free slots
        private void Draw()
        {
            // All state is read when the lambda runs on the UI thread, not when Draw is called.
            Dispatcher.BeginInvoke(() =>
            {
                Visibility v;
                for (int t = 0; t < 4; t++)
                {
                    // Only the current row's elements up to its Length are touched; element i is
                    // shown while CurrentLength > i, so length 2 shows elements 0 and 1.
                    for (int i = 0; i < octopus.Tentacles[t].Length[octopus.Tentacles[t].MoveTarget]; i++)
                    {
                        v = octopus.Tentacles[t].CurrentLength > i 
                            ? System.Windows.Visibility.Visible 
                            : System.Windows.Visibility.Collapsed;
                        // Visibility is only written when it changes.
                        if (octopus.Tentacles[t].TentacleElements[octopus.Tentacles[t].MoveTarget, i].Visibility != v)
                        {
                            octopus.Tentacles[t].TentacleElements[octopus.Tentacles[t].MoveTarget, i].Visibility = v;
                        }
                    }
                }

                for (int i = 0; i < 6; i++)
                {
                    // During Death every slot is hidden, which hides the player.
                    v = GamePhase != GamePhases.Death && PlayerPosition == i
                        ? System.Windows.Visibility.Visible
                        : System.Windows.Visibility.Collapsed;
                    if (PlayerSlots[i].Visibility != v)
                    {
                        PlayerSlots[i].Visibility = v;
                    }

                    if (i > 0)
                    {
                        // The bag shows only at the player's slot, only with treasure, and never
                        // during Death.
                        v = PlayerPosition == i && GamePhase != GamePhases.Death && HasTreasure
                            ? System.Windows.Visibility.Visible
                            : System.Windows.Visibility.Collapsed;
                        if (PlayerBags[i].Visibility != v)
                        {
                            PlayerBags[i].Visibility = v;
                        }
                    }
                }
            });
        }

        //Start game from UI
        private void GameButton_Click(object sender, RoutedEventArgs e)
        {
            // From Paused, play resumes at once. From Death, a new game starts. In
            // any other phase the timer is stopped and the phase becomes Paused.
            switch (GamePhase)
            {
                case GamePhases.Paused:
                    GamePhase = GamePhases.Run;
                    // Resumes with no delay; pausing during PickUp or Boat resumes in Run, leaving
                    // the rest of that sequence unplayed.
                    GameTimer.Change(0, CurrentSpeed);
                    break;
                case GamePhases.Death:
                    Start();
                    break;
                default:
                    // Infinite due time and period stop the timer.
                    GameTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    GamePhase = GamePhases.Paused;
                    break;
            }
        }

        //Switch sound
        private void SoundButton_Click(object sender, RoutedEventArgs e)
        {
            // Takes effect at the next Play check in Tick; a sound already playing is not stopped.
            SoundEnabled = !SoundEnabled;
            IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;
            Settings["Sound"] = SoundEnabled;
            Settings.Save();
        }

        /// <summary>
        /// Full view spreads the canvas over the whole 3 by 3 grid at scale 0.93 with bordered
        /// buttons and 120 left margins; Console view puts it in the centre cell at scale 0.52 over
        /// the background image with borderless buttons and 75 left margins.
        /// </summary>
        private void SetView(ViewModes Mode)
        {
            if (Mode == CurrentView)
            {
                return;
            }
            switch (Mode)
            {
                case ViewModes.Full:

                    Background.Visibility = Visibility.Collapsed;
                    Grid.SetRow(GameCanvas, 0);
                    Grid.SetRowSpan(GameCanvas, 3);
                    Grid.SetColumn(GameCanvas, 0);
                    Grid.SetColumnSpan(GameCanvas, 3);
                    (GameCanvas.RenderTransform as CompositeTransform).ScaleX = 0.93;
                    (GameCanvas.RenderTransform as CompositeTransform).ScaleY = 0.93;
                    LeftButton.BorderThickness = new Thickness(3);
                    RightButton.BorderThickness = new Thickness(3);
                    GameButton.BorderThickness = new Thickness(3);
                    SoundButton.BorderThickness = new Thickness(3);
                    ScreenButton.BorderThickness = new Thickness(3);
                    GameButton.Margin = new Thickness(120, GameButton.Margin.Top, GameButton.Margin.Right, GameButton.Margin.Bottom);
                    SoundButton.Margin = new Thickness(120, SoundButton.Margin.Top, SoundButton.Margin.Right, SoundButton.Margin.Bottom);
                    ScreenButton.Margin = new Thickness(120, ScreenButton.Margin.Top, ScreenButton.Margin.Right, ScreenButton.Margin.Bottom);
                    break;
                case ViewModes.Console:

                    Background.Visibility = Visibility.Visible;
                    Grid.SetRow(GameCanvas, 1);
                    Grid.SetRowSpan(GameCanvas, 1);
                    Grid.SetColumn(GameCanvas, 1);
                    Grid.SetColumnSpan(GameCanvas, 1);
                    (GameCanvas.RenderTransform as CompositeTransform).ScaleX = 0.52;
                    (GameCanvas.RenderTransform as CompositeTransform).ScaleY = 0.52;
                    LeftButton.BorderThickness = new Thickness(0);
                    RightButton.BorderThickness = new Thickness(0);
                    GameButton.BorderThickness = new Thickness(0);
                    SoundButton.BorderThickness = new Thickness(0);
                    ScreenButton.BorderThickness = new Thickness(0);
                    GameButton.Margin = new Thickness(75, GameButton.Margin.Top, GameButton.Margin.Right, GameButton.Margin.Bottom);
                    SoundButton.Margin = new Thickness(75, SoundButton.Margin.Top, SoundButton.Margin.Right, SoundButton.Margin.Bottom);
                    ScreenButton.Margin = new Thickness(75, ScreenButton.Margin.Top, ScreenButton.Margin.Right, ScreenButton.Margin.Bottom);
                    break;
            }
            // The mode is stored both in the field, for the early return and the toggle, and in
            // settings for the next launch.
            CurrentView = Mode;
            IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;
            Settings["View"] = Mode;
            Settings.Save();
        }

        private void ScreenButton_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between the two modes; any mode other than Full switches to Full.
            SetView(CurrentView == ViewModes.Full ? ViewModes.Console : ViewModes.Full);
        }
    }
}
