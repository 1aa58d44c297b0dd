/*
 * Runs the game as a state machine. Each Update adds elapsed time to a per-state seconds counter,
 * reads edge-triggered Start and Back presses, and dispatches on gLU.gintGameState through splash,
 * menu, get-ready, racing, pause, game over and the two fades. The vehicles, tiles, camera, queue
 * and game state all live on gLU; this class moves between states and calls into that data in a
 * fixed per-frame order. setGameState is the one place here that changes state, and it zeroes the
 * state and stopped timers, so each timed state counts from its own entry. Draw reads the same
 * state and timers to pick the clear colour, fades and overlays within a single SpriteBatch pass.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace monacoGP_XNA
{
    public class main : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Length of a session in seconds. It is used as the starting clock and stock, and as the
        /// amount each time-grant tile adds to the stock.
        /// </summary>
        private const int cnstIntSessionSecs = 60; //...60 secs per level/session
        /// <summary>
        /// Number of AI cars startRace places, which are gArrVehicle entries 1 to 3.
        /// </summary>
        private const int cnstIntAICount = 3;
        /// <summary>
        /// Splash, get-ready and fade lengths are measured against mdblStateSecs. The game-over
        /// wait uses mdblStoppedSecs, and the warning time is counted down in mdblWarnSecs.
        /// </summary>
        private const double cnstDblSplashSecs = 3.0;
        private const double cnstDblGetReadySecs = 2.0;
        private const double cnstDblFadeSecs = 1.0;
        private const double cnstDblWarnSecs = 3.0;
        private const double cnstDblGameOverSecs = 3.0;
        /// <summary>
        /// Save file name handed to the storage connection for the best score.
        /// </summary>
        private const string cnstStrHighScoreFile = "monacoGP_XNA.sav";

        private GraphicsDeviceManager mGraphics;
        private SpriteBatch mSpriteBatch;

        public levelUtils gLU = new levelUtils();
        public clsTimer gClsTimer = new clsTimer();
        internal clsStorage gClsStorage = new clsStorage();

        public AudioEngine gAudioEngine;
        public WaveBank gWaveBank;
        public SoundBank gSoundBank;

        //...local private declarations
        private double mdblStateSecs;
        /// <summary>
        /// Seconds the player car has spent at zero speed during game over. It grows only on
        /// stopped frames, is not cleared if the car moves again, and is zeroed by setGameState.
        /// </summary>
        private double mdblStoppedSecs;
        /// <summary>
        /// Remaining seconds of the on-screen warning. It counts down in every state, but the
        /// warning is drawn only while playing.
        /// </summary>
        private double mdblWarnSecs;
        private string mstrWarn = "";
        /// <summary>
        /// Sprite shown with the warning text; it is null for the stage-fork warning, which is text
        /// only.
        /// </summary>
        private clsSprite mSpriteWarn;
        /// <summary>
        /// Set once the splash has tried to read the saved best, whether or not a device turned out
        /// to be connected; the menu waits on it.
        /// </summary>
        private bool mblnHighScoreLoaded;
        /// <summary>
        /// Both start as held, so a key or button already down at launch is not taken as a press
        /// until it has been released once.
        /// </summary>
        private bool mblnStartHeld = true;
        private bool mblnBackHeld = true;

        /// <summary>
        /// The back buffer size comes from the levelUtils window constants. The "Content" root is
        /// where loadFiles and the XACT file paths resolve.
        /// </summary>
        public main()
        {
            this.mGraphics = new GraphicsDeviceManager(this);
            this.mGraphics.PreferredBackBufferWidth = this.gLU.gcnstIntWindowWidth;
            this.mGraphics.PreferredBackBufferHeight = this.gLU.gcnstIntWindowHeight;
            this.Content.RootDirectory = "Content";
        }

        //=========================================================================
        protected override void LoadContent()
        {
            this.mSpriteBatch = new SpriteBatch(this.GraphicsDevice);

            // Must run before the first Update, which reads vehicles, tiles, config and camera
            // from gLU.
            this.gLU.loadFiles(this.Content, this, this.GraphicsDevice);

            //...XACT audio, files are copied as they are into Content
            this.gAudioEngine = new AudioEngine("Content/monacoGP.xgs");
            // The wave and sound banks are bound to the same engine that Update pumps every frame.
            this.gWaveBank = new WaveBank(this.gAudioEngine, "Content/monacoGP.xwb");
            this.gSoundBank = new SoundBank(this.gAudioEngine, "Content/monacoGP.xsb");

            // setIsLicensed is handed the trial flag. gameTests expect getIsLicensed to be false
            // while trial mode is on, and checkStageEnd uses it to choose between the next stage
            // and stage A.
            this.gLU.setIsLicensed(Guide.IsTrialMode);
        }

        //=========================================================================
        protected override void Update(GameTime gameTime)
        {
            // The XACT engine has to be pumped each frame for its cues to play and finish.
            this.gAudioEngine.Update();
            // Added before the switch, so a state entered during this frame starts at zero and
            // first gains time on the next frame.
            this.mdblStateSecs += gameTime.ElapsedGameTime.TotalSeconds;

            // Both presses are read every frame in every state, so the held flags see releases
            // even in states that ignore the buttons.
            int intStartPad = this.getPressedPad(Keys.Enter, Buttons.Start, ref this.mblnStartHeld);
            int intBackPad = this.getPressedPad(Keys.Escape, Buttons.Back, ref this.mblnBackHeld);
            clsVehicle player = this.gLU.gArrVehicle[0];

            switch (this.gLU.gintGameState)
            {
                case structGameState.cnstIntFadeWhite:
                    //...splash: connect the storage device, then load the best score
                    if (this.gClsStorage.isAttempted() == false)
                    {
                        // Called on each splash frame until storage reports that an attempt was
                        // made.
                        this.gClsStorage.connectData(cnstStrHighScoreFile, gameTime);
                    }
                    else if (this.mblnHighScoreLoaded == false)
                    {
                        // Set before the connection check, so a missing device still lets the
                        // splash finish, with the best score left as it was.
                        this.mblnHighScoreLoaded = true;
                        if (this.gClsStorage.isConnected() == true)
                        {
                            this.gLU.gclsGameState.updateHighScore(this.gClsStorage.loadHighScore().mintBestScore);
                        }
                    }

                    // The menu waits for both the read attempt and the full three seconds, so a
                    // slow device lengthens the splash.
                    if (this.mblnHighScoreLoaded == true && this.mdblStateSecs >= cnstDblSplashSecs)
                    {
                        this.setGameState(structGameState.cnstIntMenu);
                    }
                    break;

                case structGameState.cnstIntMenu:
                    // The AI keep driving behind the menu.
                    this.moveAI();

                    if (intStartPad != -1)
                    {
                        // 0 means the keyboard pressed Start and the current player index is kept;
                        // pads 1 to 4 choose which controller drives.
                        if (intStartPad > 0)
                        {
                            this.gLU.setPlayerIndex(intStartPad);
                        }
                        this.startRace();
                    }
                    else if (intBackPad != -1)
                    {
                        // Back on the menu starts the white exit fade, and Exit is called when
                        // that fade ends.
                        this.setGameState(structGameState.cnstIntFadeWhiteEXIT);
                    }
                    break;

                case structGameState.cnstIntInit:
                    //...get ready: the ai is locked in place
                    this.moveAI();

                    // The timer starts on the frame play begins, so the race clock leaves out the
                    // get-ready wait.
                    if (this.mdblStateSecs >= cnstDblGetReadySecs)
                    {
                        this.setGameState(structGameState.cnstIntPlaying);
                        this.gClsTimer.start(gameTime);
                    }
                    break;

                case structGameState.cnstIntPlaying:
                    // Start pauses every car from 0 to getAIMaxAllowed, along with the timer. The
                    // break skips the rest of this frame's race update.
                    if (intStartPad != -1)
                    {
                        for (int i = 0; i <= this.gLU.gClsConfig.getAIMaxAllowed(); i++)
                        {
                            this.gLU.gArrVehicle[i].pause(this.gLU);
                        }
                        this.gClsTimer.pause(gameTime);
                        this.setGameState(structGameState.cnstIntPaused);
                        break;
                    }

                    // The player moves before the AI, and collisions are then tested on the new
                    // positions. Time and score follow, then queued tile actions and the stage-end
                    // check, and the time-up test runs last.
                    player.handleInput(this.gLU.gintGameState, this.gLU);
                    this.moveCar(0);
                    this.moveAI();
                    this.checkCollisions();

                    this.gLU.gclsGameState.updateGameTime(gameTime, this.gClsTimer);
                    this.gLU.gclsGameState.updateHighScore();

                    this.actionQueue();
                    this.checkStageEnd();

                    // Zero or below ends the race. endRace switches state, so this branch runs
                    // once per race.
                    if (this.gLU.gclsGameState.getGameTime() <= 0)
                    {
                        this.endRace();
                    }
                    break;

                case structGameState.cnstIntPaused:
                    // Only Start leaves the pause; Back is not read here.
                    if (intStartPad != -1)
                    {
                        for (int i = 0; i <= this.gLU.gClsConfig.getAIMaxAllowed(); i++)
                        {
                            this.gLU.gArrVehicle[i].unpause();
                        }
                        this.gClsTimer.unpause(gameTime);
                        this.setGameState(structGameState.cnstIntPlaying);
                    }
                    break;

                case structGameState.cnstIntGameOver:
                    //...the car coasts to a stop, no control
                    player.handleInput(this.gLU.gintGameState, this.gLU);
                    this.moveCar(0);
                    this.moveAI();

                    // Stopped time builds up only on frames where the player's speed is exactly
                    // zero.
                    if (player.getYVel() == 0)
                    {
                        this.mdblStoppedSecs += gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    // Start skips the wait; otherwise three seconds at rest are needed. The
                    // player's sound is stopped before the fade to black.
                    if (intStartPad != -1 || this.mdblStoppedSecs >= cnstDblGameOverSecs)
                    {
                        player.killSound();
                        this.setGameState(structGameState.cnstIntFadeBlack);
                    }
                    break;

                case structGameState.cnstIntFadeBlack:
                    // After one second of black the menu returns, still showing the last race's
                    // cars until Start.
                    if (this.mdblStateSecs >= cnstDblFadeSecs)
                    {
                        this.setGameState(structGameState.cnstIntMenu);
                    }
                    break;

                case structGameState.cnstIntFadeWhiteEXIT:
                    if (this.mdblStateSecs >= cnstDblFadeSecs)
                    {
                        this.Exit();
                    }
                    break;
            }

            // Counted down outside the switch, so the warning expires in any state. It can end
            // slightly below zero, which Draw treats as off.
            if (this.mdblWarnSecs > 0)
            {
                this.mdblWarnSecs -= gameTime.ElapsedGameTime.TotalSeconds;
            }

            base.Update(gameTime);
        }

        //=========================================================================
        //...returns -1 if not newly pressed, 0 for the keyboard, 1-4 for the pad that pressed it
        private int getPressedPad(Keys inKey, Buttons inButton, ref bool inOutHeld)
        {
            // -1 means nothing is down. The keyboard is checked first, then pads 1 to 4 each
            // overwrite the result, so with several down the highest-numbered pad wins.
            int intPad = -1;

            if (Keyboard.GetState().IsKeyDown(inKey) == true)
            {
                intPad = 0;
            }

            for (int i = 1; i <= 4; i++)
            {
                if (GamePad.GetState((PlayerIndex)(i - 1)).IsButtonDown(inButton) == true)
                {
                    intPad = i;
                }
            }

            // Edge detection: if Enter is down and was not held, 0 is returned and held becomes
            // true. While Enter stays down, -1 is returned. The first frame with nothing down
            // clears held again.
            bool blnWasHeld = inOutHeld;
            inOutHeld = (intPad != -1);

            if (blnWasHeld == true)
            {
                intPad = -1;
            }
            return intPad;
        }

        //=========================================================================
        private void setGameState(int inGameState)
        {
            // Every state change in this class comes through here.
            this.gLU.gintGameState = inGameState;
            this.mdblStateSecs = 0;
            // Zeroing both timers means each fade, splash and game-over wait measures only its own
            // state.
            this.mdblStoppedSecs = 0;
        }

        //=========================================================================
        private void startRace()
        {
            clsGameState gs = this.gLU.gclsGameState;
            clsVehicle player = this.gLU.gArrVehicle[0];

            // Score and path taken are cleared. Both the stock and the displayed game time start
            // at one session of 60 seconds.
            gs.resetScore();
            gs.resetPathTaken();
            gs.setGameTimeSTOCK(cnstIntSessionSecs);
            gs.setGameTime(cnstIntSessionSecs);

            //...core stage A
            player.setX(140);
            // Level 0 and the player's X must be set before setStage, because setPath is handed
            // the player's X.
            gs.setLevelID(0);
            this.setStage();
            // Stages passed this race; checkStageEnd increments it.
            this.gLU.setCHKPointCnt(0);

            // Each queue entry is reset so its tile action can fire again in the new race.
            for (int x = 0; x <= this.gLU.gArrQueue.GetUpperBound(0); x++)
            {
                this.gLU.gArrQueue[x].resetOnGameOver();
            }

            player.setState(clsConfig.cnstIntStateNormal);
            // The player's world Y is set to its camera-relative row.
            player.setY(player.getYRelCam());
            player.setXVel(0);
            player.setYVel(0);

            //...ai placed ahead on the road, standing
            for (int i = 1; i <= cnstIntAICount; i++)
            {
                // Cars are staggered in two lanes, each 140 px further ahead. Car 1 goes to X 165
                // and row minus 140, car 2 to X 125 and row minus 280, car 3 to X 165 and row
                // minus 420.
                this.gLU.gArrVehicle[i].setX(125 + (i % 2) * 40);
                this.gLU.gArrVehicle[i].setY(player.getYRelCam() - 140 * i);
                this.gLU.gArrVehicle[i].setYVel(0);
                this.gLU.gArrVehicle[i].setAIIsSlave(false);
            }

            // Clears any warning left over from the previous race.
            this.mdblWarnSecs = 0;
            this.setGameState(structGameState.cnstIntInit);
        }

        //=========================================================================
        private void setStage()
        {
            clsGameState gs = this.gLU.gclsGameState;

            // setPath gets all six stage tile arrays and writes the chosen one to gArrTiles, along
            // with the camera, by ref. The sprite set then follows whatever level ID gs holds.
            gs.setPath(this.gLU.gArrVehicle[0].getX(), ref this.gLU.gArrTiles,
                       this.gLU.gArrTiles0, this.gLU.gArrTiles1, this.gLU.gArrTiles2,
                       this.gLU.gArrTiles3, this.gLU.gArrTiles4, this.gLU.gArrTiles5,
                       ref this.gLU.gClsCamera);
            this.gLU.setSpriteSetByLevel(gs.getLevelID());
        }

        //=========================================================================
        private void endRace()
        {
            clsGameState gs = this.gLU.gclsGameState;

            this.gClsTimer.stop();
            // The best is updated before saving, so this race's score is included in the saved
            // value.
            gs.updateHighScore();
            this.gClsStorage.saveHighScore(new highScoreData(gs.getHighScore(), "", "", true, true));
            // The session path is reset; gameTests expect the session and overall path values to
            // be equal afterwards.
            gs.resetPathTakenSESH();

            this.setGameState(structGameState.cnstIntGameOver);
        }

        //=========================================================================
        //...one car's move, handed the player's speed, state, X and screen row and the three ai Ys
        private void moveCar(int inCar)
        {
            clsVehicle[] cars = this.gLU.gArrVehicle;

            // The fixed indexes 1 to 3 need gArrVehicle to hold at least four cars. The same call
            // moves both the player (0) and the AI, with the game state passed for each.
            cars[inCar].moveEntity(this.gSoundBank, this.gLU.gintGameState, this.gLU.gClsCamera, this.gLU.gArrTiles,
                                   cars[0].getYVel(), cars[0].getState(), cars[1].getY(), cars[0].getX(),
                                   cars[2].getY(), cars[0].getYRelCam(), ref this.gLU.gclsGameState, this.gLU, cars[3].getY());
        }

        //=========================================================================
        private void moveAI()
        {
            // Moves cars 1 to getAIMaxAllowed inclusive; car 0 is moved separately while racing.
            for (int i = 1; i <= this.gLU.gClsConfig.getAIMaxAllowed(); i++)
            {
                this.moveCar(i);
            }
        }

        //=========================================================================
        private void checkCollisions()
        {
            clsVehicle[] cars = this.gLU.gArrVehicle;

            for (int i = 1; i <= this.gLU.gClsConfig.getAIMaxAllowed(); i++)
            {
                //...player into ai
                if (cars[0].fnIsCollided(cars[i].getX(), cars[i].getY(), cars[0].getX(), cars[0].getYRelCam()) == true)
                {
                    cars[0].go_Crashing(this.gLU.gintGameState, cars[0].getWorldEntityType(), this.gSoundBank, this.gLU.gclsGameState);
                }

                //...ai into ai: the one behind follows at the speed of the one in front until apart
                bool blnIsSlave = false;
                // A larger Y is further down the screen, so car j is ahead of car i when car i's Y
                // is greater. For example, car 1 at Y 300 with speed -12 and car 2 at Y 320
                // touching it: car 2 takes -12 and becomes a slave. When several cars ahead touch,
                // the last j in loop order sets the speed.
                for (int j = 1; j <= this.gLU.gClsConfig.getAIMaxAllowed(); j++)
                {
                    if (j != i && cars[i].getY() > cars[j].getY()
                        && cars[i].fnIsCollidedAI(cars[j].getX(), cars[j].getY(), cars[i].getX(), cars[i].getY()) == true)
                    {
                        blnIsSlave = true;
                        cars[i].setYVel(cars[j].getYVel());
                    }
                }
                // Recomputed every frame, so the flag drops as soon as no car ahead is touching.
                cars[i].setAIIsSlave(blnIsSlave);
            }
        }

        //=========================================================================
        private void actionQueue()
        {
            clsGameState gs = this.gLU.gclsGameState;

            for (int x = 0; x <= this.gLU.gArrQueue.GetUpperBound(0); x++)
            {
                clsQueue q = this.gLU.gArrQueue[x];
                // Only used entries not yet actioned are handled. setActioned is then called for
                // each of them, including tile IDs with no case, so each fires at most once until
                // startRace resets the queue.
                if (q.isUsed() == true && q.isActioned() == false)
                {
                    switch (q.getTileID())
                    {
                        case structTileTypes.cnstInt97GrantTime:
                            // Raises the stock by one session length, 60 seconds.
                            gs.setGameTimeSTOCK(gs.getGameTimeSTOCK() + cnstIntSessionSecs);
                            break;

                        case structTileTypes.cnstInt96WarnStageFork:
                            // The fork warning shows the text from getStagesByPath with no sprite.
                            this.showWarn(gs.getStagesByPath(), null);
                            break;

                        case structTileTypes.cnstInt98Open:
                            // The open and close warnings show a sprite with empty text.
                            this.showWarn("", this.gLU.mSprite98);
                            break;

                        case structTileTypes.cnstInt99Close:
                            this.showWarn("", this.gLU.mSprite99);
                            break;
                    }
                    q.setActioned(true);
                }
            }
        }

        //=========================================================================
        private void showWarn(string inText, clsSprite inSprite)
        {
            // Replaces any warning still showing and restarts the three-second countdown.
            this.mstrWarn = inText;
            this.mSpriteWarn = inSprite;
            this.mdblWarnSecs = cnstDblWarnSecs;
        }

        //=========================================================================
        //...the camera reaching the top of the stage: on to the next stage (trial: the core stage again)
        private void checkStageEnd()
        {
            clsGameState gs = this.gLU.gclsGameState;
            clsVehicle player = this.gLU.gArrVehicle[0];

            // Speed is negative when moving forward, so this fires when this frame's move would
            // take the camera offset below zero. Example: offset 3 and speed -10 give -7, so the
            // stage ends.
            if (this.gLU.gClsCamera.getYOffSet() + player.getYVel() < 0)
            {
                if (this.gLU.getIsLicensed() == true)
                {
                    // The next level depends on the player's X at the end. In gameTests, X 200
                    // from stage A gives level 2, and X 60 from there gives level 4.
                    gs.setLevelID(gs.getNextLevelID(player.getX()));
                }
                else
                {
                    gs.setLevelID(0);
                }
                this.setStage();
                this.gLU.setCHKPointCnt(this.gLU.getCHKPointCnt() + 1);
            }
        }

        //=========================================================================
        protected override void Draw(GameTime gameTime)
        {
            int intState = this.gLU.gintGameState;
            // Fade level from 0 to 255 over the first second of the current state. For example,
            // 0.5 s gives 127, and it holds at 255 from 1 s on.
            int intFade = (int)(255 * Math.Min(1.0, this.mdblStateSecs / cnstDblFadeSecs));
            int intRoadYVel = 0;

            // The road scrolls only while playing or during game over; every other state passes 0.
            if (intState == structGameState.cnstIntPlaying || intState == structGameState.cnstIntGameOver)
            {
                intRoadYVel = this.gLU.gArrVehicle[0].getYVel();
            }

            switch (intState)
            {
                case structGameState.cnstIntFadeWhite:
                    this.GraphicsDevice.Clear(Color.White);
                    break;
                case structGameState.cnstIntFadeWhiteEXIT:
                    // The exit fade ramps the clear colour from black to white.
                    this.GraphicsDevice.Clear(new Color(intFade, intFade, intFade));
                    break;
                default:
                    this.GraphicsDevice.Clear(Color.Black);
                    break;
            }

            // NonPremultiplied lets the alpha handed to drawSpriteByCopy act as plain transparency
            // on the splash.
            this.mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (intState == structGameState.cnstIntFadeWhite)
            {
                //...splash logo fades in and out
                int intAlpha = (int)(255 * Math.Max(0.0, Math.Min(1.0, Math.Min(this.mdblStateSecs, cnstDblSplashSecs - this.mdblStateSecs))));
                // Alpha is the smaller of the seconds since the start and the seconds left of the
                // three-second splash, clamped to 0..1. So t=0.5 gives 127, t=1.5 gives 255 and
                // t=2.7 gives 76.
                this.gLU.gClsGPU.drawSpriteByCopy(this.gLU.gSpriteSPLASH, this.mSpriteBatch, 384, 232, true, 255, 255, 255, intAlpha);
            }
            else if (intState != structGameState.cnstIntFadeBlack && intState != structGameState.cnstIntFadeWhiteEXIT)
            {
                // The road is drawn in every state except the splash and the two fades, so it
                // shows behind the menu, get-ready and pause overlays.
                this.gLU.goRoad(this.gLU.gArrTiles, intRoadYVel, this.mSpriteBatch, this.Content, this.gLU.gclsGameState, this.GraphicsDevice);
            }

            switch (intState)
            {
                case structGameState.cnstIntMenu:
                    this.drawMenu(gameTime);
                    break;

                case structGameState.cnstIntPlaying:
                    if (this.mdblWarnSecs > 0)
                    {
                        if (this.mSpriteWarn != null)
                        {
                            // The warning sprite's X follows the camera's horizontal offset.
                            this.gLU.gClsGPU.drawSpriteByCopy(this.mSpriteWarn, this.mSpriteBatch, this.gLU.gClsCamera.getXOffSet() + 360, 300);
                        }
                        // The text is drawn even when empty, which puts nothing on screen for the
                        // sprite-only warnings.
                        this.drawCentred(this.gLU.gsfArialBOLD, this.mstrWarn, 200, Color.Yellow);
                    }
                    break;

                case structGameState.cnstIntPaused:
                    this.drawCentred(this.gLU.gsfArialBOLD, "PAUSED", 330, Color.White);
                    break;

                case structGameState.cnstIntGameOver:
                    this.drawCentred(this.gLU.gsfArialBOLD, "GAME OVER", 330, Color.White);
                    break;
            }

            // Flushes the deferred batch; every draw above has to sit between Begin and End.
            this.mSpriteBatch.End();

            base.Draw(gameTime);
        }

        //=========================================================================
        private void drawMenu(GameTime gameTime)
        {
            this.gLU.gClsGPU.drawSpriteByCopy(this.gLU.gSpriteSPLASH_MGP, this.mSpriteBatch, 384, 110);

            //...controller icons, what each does
            clsSprite[][] arrIcons = new clsSprite[][] {
                new clsSprite[] { this.gLU.gSpriteXBOX_lThumbL, this.gLU.gSpriteXBOX_lThumbR, this.gLU.gSpriteXBOX_DPAD },
                new clsSprite[] { this.gLU.gSpriteXBOX_A, this.gLU.gSpriteXBOX_TRIG_R },
                new clsSprite[] { this.gLU.gSpriteXBOX_B, this.gLU.gSpriteXBOX_TRIG_L },
                new clsSprite[] { this.gLU.gSpriteXBOX_START },
                new clsSprite[] { this.gLU.gSpriteXBOX_SELECT } };
            // One label per row of arrIcons. The loop reads both arrays by the same index, so the
            // two must keep the same length.
            string[] arrWhat = { "STEER (LEFT / RIGHT)", "ACCELERATE (UP)", "BRAKE (DOWN)", "START / PAUSE (ENTER)", "EXIT (ESC)" };

            for (int i = 0; i <= arrIcons.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= arrIcons[i].GetUpperBound(0); j++)
                {
                    // Icons sit 36 px apart from X 20, and rows 50 px apart from Y 260. Each label
                    // sits at X 140, 4 px below its icons' top.
                    this.gLU.gClsGPU.drawSpriteByCopy(arrIcons[i][j], this.mSpriteBatch, 20 + j * 36, 260 + i * 50);
                }
                this.mSpriteBatch.DrawString(this.gLU.gsfArial, arrWhat[i], new Vector2(140, 264 + i * 50), Color.White);
            }

            // Toggles every half second: t=0.3 gives 0 and the text shows, t=0.7 gives 1 and it is
            // hidden.
            if ((int)(gameTime.TotalGameTime.TotalSeconds * 2) % 2 == 0)
            {
                this.drawCentred(this.gLU.gsfArialBOLD, "PRESS START", 520, Color.White);
            }
        }

        //=========================================================================
        private void drawCentred(SpriteFont inFont, string inText, int inY, Color inCol)
        {
            // Centred across the level width, then shifted by the camera's X offset. A text 100 px
            // narrower than the level lands 50 px right of the offset.
            float fltX = this.gLU.gClsCamera.getXOffSet() + (this.gLU.gcnstIntLevelWidth - inFont.MeasureString(inText).X) / 2;
            this.mSpriteBatch.DrawString(inFont, inText, new Vector2(fltX, inY), inCol);
        }
    }
}
