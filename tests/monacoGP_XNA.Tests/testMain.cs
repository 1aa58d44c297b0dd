/*
 * Drives one shared game instance for all tests. get creates it once, after writing a known best
 * score, and lets it reach the menu. step then advances it at a fixed 1/60 s per frame with chosen
 * keys held, and toMenu and startPlaying build on step to put the game in a known state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using monacoGP_XNA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//...test helper: the game started once under Xvfb, then stepped 1/60 s at a time with keys held as the platform holds them
public class testMain : main
{
    public const string cnstStrFile = "monacoGP_XNA.sav";
    /// <summary>
    /// Written before the game is created, so the game should start with this best.
    /// </summary>
    public const int cnstIntSavedBest = 4321;

    /// <summary>
    /// Created once by get and reused by every test.
    /// </summary>
    private static testMain mGame;
    private static List<Keys> mKeys = new List<Keys>();
    /// <summary>
    /// Game time so far, grown by 1/60 s each frame.
    /// </summary>
    private TimeSpan mTotal;

    /// <summary>
    /// Captured once the game reaches the menu after startup.
    /// </summary>
    public int mintBestAtMenu;
    public int mintAIYAtMenu;

    [ModuleInitializer]
    internal static void initSaveFolder()
    {
        //...every saved game of the test run goes to a fresh folder
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "monacoGP_tests_" + Guid.NewGuid().ToString("N")));
    }

    internal static clsStorage connectStorage(string inFile = cnstStrFile)
    {
        clsStorage storage = new clsStorage();
        // connectData is given a GameTime of 1 s total and 1 s elapsed.
        storage.connectData(inFile, new GameTime(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1)));
        return storage;
    }

    public static testMain get()
    {
        if (mGame == null)
        {
            connectStorage().saveHighScore(new highScoreData(cnstIntSavedBest, "", "", true, true));

            mGame = new testMain();
            // Hands mKeys to the non-public static SetKeys; step later fills and clears this same
            // list rather than calling it again.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { mKeys });
            mGame.RunOneFrame();
            // 240 frames is 4 s of game time, enough to reach the menu before the snapshots are
            // taken.
            mGame.step(240);
            mGame.mintBestAtMenu = mGame.gLU.gclsGameState.getHighScore();
            mGame.mintAIYAtMenu = mGame.gLU.gArrVehicle[1].getY();
        }
        return mGame;
    }

    public GameTime step(int inFrames, params Keys[] inHeld)
    {
        GameTime gt = null;
        mKeys.Clear();
        // The keys stay held for every frame of this call and are cleared afterwards, so none
        // carry over into the next call.
        mKeys.AddRange(inHeld);
        for (int i = 0; i < inFrames; i++)
        {
            // Returns the last frame's GameTime, or null if inFrames is 0.
            this.mTotal += TimeSpan.FromSeconds(1.0 / 60);
            gt = new GameTime(this.mTotal, TimeSpan.FromSeconds(1.0 / 60));
            this.Update(gt);
            this.Draw(gt);
        }
        mKeys.Clear();
        return gt;
    }

    public void press(Keys inKey)
    {
        // The key is held for one frame and released for one.
        this.step(1, inKey);
        this.step(1);
    }

    public int state()
    {
        return this.gLU.gintGameState;
    }

    //...from wherever the last test left it: back to the menu, then a new race up to Playing
    public void toMenu()
    {
        // Capped at 2000 iterations; the assert after the loop fails if the menu was never
        // reached.
        for (int i = 0; i < 2000 && this.state() != structGameState.cnstIntMenu; i++)
        {
            if (this.state() == structGameState.cnstIntPlaying)
            {
                // Passing -1000 to the stock time lets the next frame leave Playing.
                this.gLU.gclsGameState.setGameTimeSTOCK(-1000);
                this.step(1);
            }
            else if (this.state() == structGameState.cnstIntPaused || this.state() == structGameState.cnstIntGameOver)
            {
                this.press(Keys.Enter);
            }
            else
            {
                this.step(1);
            }
        }
        Assert.Equal(structGameState.cnstIntMenu, this.state());
    }

    public void startPlaying()
    {
        this.toMenu();
        this.press(Keys.Enter);
        // 121 frames after Enter the race is expected to be in Playing.
        this.step(121);
        Assert.Equal(structGameState.cnstIntPlaying, this.state());
    }
}
