/*
 * xUnit checks that drive the game frame by frame through the testMain helper. They cover content
 * and config loading, splash to menu with the saved best, race start, driving and passing,
 * crashes, AI following, stage changes under licensed and trial modes, pause, time grants and
 * time-up. Each test takes a game from testMain.get, reaches the state it needs with toMenu,
 * startPlaying, press or step, then sets car positions or game values directly and asserts on gLU
 * and clsGameState. The stage-end test flips the static Guide.SimulateTrialMode and restores it in
 * a finally block.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using monacoGP_XNA;
using Xunit;

public class gameTests
{
    /// <summary>
    /// Five effect names plus "01" to "21" and "01e" to "21e", built by formatting 1 to 21 with two
    /// digits.
    /// </summary>
    private static readonly string[] marrCueNames = new[] { "skid", "gravelv2", "othrcar1", "explode", "signal" }
        .Concat(Enumerable.Range(1, 21).Select(i => i.ToString("00")))
        .Concat(Enumerable.Range(1, 21).Select(i => i.ToString("00") + "e")).ToArray();

    [Fact]
    public void contentLoadsThroughTheGamesLoaders()
    {
        testMain g = testMain.get();
        clsConfig cfg = g.gLU.gClsConfig;
        // In order: AI max allowed, AI state check rate, AI look-ahead in pixels, smooth steer,
        // random speed and player crash speed.
        Assert.Equal(new[] { 3, 5, 80, 1, 1, 3 }, new[] { cfg.getAIMaxAllowed(), cfg.getAICheckStateRate(), cfg.getAILookAheadYpx(),
                                                          cfg.getAISmoothSteer(), cfg.getAIRandomSpeed(), cfg.getPLYCrashSpeed() });

        //...every row of a stage's text is loaded, its last one too
        Assert.Equal(g.Content.Load<string>("01.xml").Trim().Split('\n').Length * 8, g.gLU.gArrTiles0.Length);

        clsTile[][] stages = { g.gLU.gArrTiles0, g.gLU.gArrTiles1, g.gLU.gArrTiles2, g.gLU.gArrTiles3, g.gLU.gArrTiles4, g.gLU.gArrTiles5 };
        // Allowed tile types are 1 to 19 and 95 to 99.
        int[] allowed = Enumerable.Range(1, 19).Concat(Enumerable.Range(95, 5)).ToArray();
        for (int s = 0; s < stages.Length; s++)
        {
            // Each stage has between 200 and 300 rows.
            Assert.InRange(stages[s].Length / 8, 200, 300);
            Assert.All(stages[s], t => Assert.Contains(t.getType(), allowed));
            Assert.Contains(stages[s], t => t.getType() == structTileTypes.cnstInt19CheqFlag);
            Assert.Contains(stages[s], t => t.getType() == structTileTypes.cnstInt95CheqFlagEnd);
            // Row 25 of stages 0 to 2 must have exactly this type pattern across its eight tiles.
            if (s <= 2)
            {
                //...A, B and C end in two carriageways
                Assert.Equal(new[] { 1, 2, 2, 1, 1, 2, 2, 1 }, stages[s].Skip(25 * 8).Take(8).Select(t => t.getType()));
            }
        }
        // Tile types 10 to 18 and 96 to 99 must each appear somewhere across the six stages.
        int[] features = { 10, 11, 12, 13, 14, 15, 16, 17, 18, 96, 97, 98, 99 };
        Assert.All(features, f => Assert.Contains(stages.SelectMany(t => t), t => t.getType() == f));

        foreach (string cue in marrCueNames)
        {
            // Playing each cue needs its name to be found in the loaded sound bank.
            g.gSoundBank.GetCue(cue).Play();
        }
    }

    [Fact]
    public void startsThroughTheSplashIntoTheMenuWithTheSavedBest()
    {
        testMain g = testMain.get();
        // The best shown at the menu matches the saved value. With trial mode on, the game reads
        // as not licensed.
        Assert.Equal(testMain.cnstIntSavedBest, g.mintBestAtMenu);
        Assert.False(g.gLU.getIsLicensed());

        g.toMenu();
        int intY = g.gLU.gArrVehicle[1].getY();
        // The AI move on the menu because moveAI runs there.
        g.step(30);
        Assert.NotEqual(intY, g.gLU.gArrVehicle[1].getY());

        g.press(Keys.Escape);
        Assert.Equal(structGameState.cnstIntFadeWhiteEXIT, g.state());
        // Written back directly so the exit fade never reaches its Exit call.
        g.gLU.gintGameState = structGameState.cnstIntMenu;
    }

    [Fact]
    public void startPutsANewRaceOnStageAWithTheAIHeldUntilGo()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        g.toMenu();
        g.press(Keys.Enter);

        Assert.Equal(structGameState.cnstIntInit, g.state());
        // In order: score 0, passes 0, a 60-second clock, level 0 and checkpoint count 0.
        Assert.Equal(new[] { 0, 0, 60, 0, 0 }, new[] { gs.getScore(), gs.getPLY_PassCount(), gs.getGameTime(), gs.getLevelID(), g.gLU.getCHKPointCnt() });
        Assert.Same(g.gLU.gArrTiles0, g.gLU.gArrTiles);
        // The camera starts at the tile count times 5, minus 720, for stage A.
        Assert.Equal(g.gLU.gArrTiles0.Length * 5 - 720, g.gLU.gClsCamera.getYOffSet());
        Assert.Equal(140, g.gLU.gArrVehicle[0].getX());
        Assert.DoesNotContain(g.gLU.gArrQueue, q => q.isActioned());

        int intY = g.gLU.gArrVehicle[1].getY();
        // The AI hold still during get-ready.
        g.step(60);
        Assert.Equal(intY, g.gLU.gArrVehicle[1].getY());

        // The two waits bracket the two-second get-ready: still held after the first, playing
        // after the second. The last 61 steps take the clock from 60 to 59.
        g.step(61);
        Assert.Equal(structGameState.cnstIntPlaying, g.state());
        g.step(61);
        Assert.Equal(59, gs.getGameTime());
    }

    [Fact]
    public void drivingScrollsTheRoadAndPassingScores()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        g.startPlaying();
        clsVehicle[] cars = g.gLU.gArrVehicle;
        int intCamY = g.gLU.gClsCamera.getYOffSet();

        g.step(60, Keys.Up);
        // Under throttle the camera offset falls by at least 500 and stays at or above 0.
        Assert.InRange(g.gLU.gClsCamera.getYOffSet(), 0, intCamY - 500);
        // Forward speed is negative: -20 to -15 at full throttle.
        Assert.InRange(cars[0].getYVel(), -20, -15);

        //...a slower car just ahead beside the player, the others out of the way behind
        int intPasses = gs.getPLY_PassCount();
        int intScore = gs.getScore();
        // Car 1 is placed 50 px to the side and 60 px ahead, at -10, slower than the player; cars
        // 2 and 3 are parked behind at Y 760.
        cars[1].setX(cars[0].getX() + 50);
        cars[1].setY(cars[0].getYRelCam() - 60);
        cars[1].setYVel(-10);
        cars[2].setY(760);
        cars[3].setY(760);
        g.step(20, Keys.Up);

        Assert.True(gs.getPLY_PassCount() > intPasses);
        // Each pass adds 100 to the score.
        Assert.Equal(intScore + 100 * (gs.getPLY_PassCount() - intPasses), gs.getScore());
    }

    [Fact]
    public void hittingAnAICarCrashesAndCostsAHundred()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        clsVehicle player = g.gLU.gArrVehicle[0];
        g.startPlaying();
        g.step(60, Keys.Up);
        int intScore = gs.getScore() + 300;
        gs.setScore(300);

        // Car 1 is put on the player's screen position so the next step collides.
        g.gLU.gArrVehicle[1].setX(player.getX());
        g.gLU.gArrVehicle[1].setY(player.getYRelCam());
        g.step(1, Keys.Up);

        Assert.Equal(clsConfig.cnstIntStateCrashed, player.getState());
        Assert.Equal(intScore - 100, gs.getScore());
    }

    [Fact]
    public void anAICarBehindAnotherFollowsItsSpeedUntilApart()
    {
        testMain g = testMain.get();
        clsVehicle[] cars = g.gLU.gArrVehicle;
        g.startPlaying();
        g.step(30, Keys.Up);

        // Car 3 is moved far ahead out of the way. Cars 1 and 2 share X 130, with car 2 20 px
        // behind.
        cars[3].setY(-400);
        cars[1].setX(130);
        cars[1].setY(300);
        cars[1].setYVel(-12);
        cars[2].setX(130);
        cars[2].setY(320);
        g.step(1, Keys.Up);
        Assert.True(cars[2].getAIIsSlave());
        Assert.False(cars[1].getAIIsSlave());
        Assert.Equal(cars[1].getYVel(), cars[2].getYVel());

        // At Y 500 car 2 no longer touches car 1, so one step clears the slave flag.
        cars[2].setY(500);
        g.step(1, Keys.Up);
        Assert.False(cars[2].getAIIsSlave());
    }

    [Fact]
    public void stageEndLeadsOnByTheSideWhenLicensedAndBackToStageAInTrial()
    {
        testMain g = testMain.get();
        clsVehicle player = g.gLU.gArrVehicle[0];
        g.startPlaying();

        // Trial off for the licensed part, passed through setIsLicensed the same way LoadContent
        // does it.
        Guide.SimulateTrialMode = false;
        g.gLU.setIsLicensed(Guide.IsTrialMode);
        try
        {
            int[] arrX = { 200, 60 };
            int[] arrLevel = { 2, 4 };
            clsTile[][] arrTiles = { g.gLU.gArrTiles2, g.gLU.gArrTiles4 };
            for (int i = 0; i < 2; i++)
            {
                player.setX(arrX[i]);
                player.setYVel(-10);
                // Offset 3 with speed -10 makes the next step cross the top of the stage.
                g.gLU.gClsCamera.setYOffSet(3);
                g.step(1);
                // X 200 from stage A leads to level 2, then X 60 from there leads to level 4. The
                // tiles and sprite set switch to that stage's arrays.
                Assert.Equal(arrLevel[i], g.gLU.gclsGameState.getLevelID());
                Assert.Same(arrTiles[i], g.gLU.gArrTiles);
                Assert.Same(new[] { g.gLU.gArrSprite2, g.gLU.gArrSprite4 }[i], g.gLU.gArrSprite);
                // The camera is reset near the tile count times 5, minus 720, up to 20 px lower
                // after the frame's move.
                Assert.InRange(g.gLU.gClsCamera.getYOffSet(), arrTiles[i].Length * 5 - 740, arrTiles[i].Length * 5 - 720);
                // The checkpoint count rises by one per stage end: 1, then 2.
                Assert.Equal(i + 1, g.gLU.getCHKPointCnt());
            }
        }
        finally
        {
            // Restored even if an assert above fails, so trial mode is back on for the checks
            // below.
            Guide.SimulateTrialMode = true;
            g.gLU.setIsLicensed(Guide.IsTrialMode);
        }

        player.setYVel(-10);
        g.gLU.gClsCamera.setYOffSet(3);
        g.step(1);
        // In trial mode the stage end returns to level 0 and its tiles.
        Assert.Equal(0, g.gLU.gclsGameState.getLevelID());
        Assert.Same(g.gLU.gArrTiles0, g.gLU.gArrTiles);
    }

    [Fact]
    public void pauseHoldsTheCarsAndTheClock()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        g.startPlaying();
        g.step(60, Keys.Up);
        int intSpeed = g.gLU.gArrVehicle[0].getYVel();

        g.press(Keys.Enter);
        Assert.Equal(structGameState.cnstIntPaused, g.state());
        int intTime = gs.getGameTime();
        int intY = g.gLU.gArrVehicle[2].getY();
        // 240 paused steps leave car 2 where it was.
        g.step(240);
        Assert.Equal(intY, g.gLU.gArrVehicle[2].getY());

        g.press(Keys.Enter);
        Assert.Equal(structGameState.cnstIntPlaying, g.state());
        // Speed comes back within 1 of its value before the pause, and the clock within one
        // second.
        Assert.Equal(intSpeed, g.gLU.gArrVehicle[0].getYVel(), 1.0);
        Assert.InRange(gs.getGameTime(), intTime - 1, intTime);
    }

    [Fact]
    public void queuedTimeGrantAddsSixtySecondsOnce()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        g.startPlaying();
        // A grant-time request is queued into the first free slot.
        clsQueue q = g.gLU.gArrQueue.First(x => !x.isUsed());
        q.enterRequest(99999, structTileTypes.cnstInt97GrantTime, g.gLU.gArrQueue);
        int intStock = gs.getGameTimeSTOCK();

        g.step(2);
        // The stock rises by exactly 60 and the entry is marked actioned, so it will not fire
        // again.
        Assert.Equal(intStock + 60, gs.getGameTimeSTOCK());
        Assert.True(q.isActioned());
    }

    [Fact]
    public void timeUpEndsTheRaceSavesTheBestAndReturnsToTheMenu()
    {
        testMain g = testMain.get();
        clsGameState gs = g.gLU.gclsGameState;
        g.startPlaying();
        g.step(60, Keys.Up);
        gs.setScore(9000);

        // A stock of 0 brings the clock to zero on the next step, which ends the race.
        gs.setGameTimeSTOCK(0);
        g.step(1, Keys.Up);
        Assert.Equal(structGameState.cnstIntGameOver, g.state());
        // The best read back through a fresh storage connection matches the game's best.
        Assert.Equal(gs.getHighScore(), testMain.connectStorage().loadHighScore().mintBestScore);
        Assert.True(gs.getHighScore() >= 9000);
        // Session and overall path values are equal once endRace has reset the session path.
        Assert.Equal(gs.getPropPathTAKEN(false), gs.getPropPathTAKEN(true));

        //...the car coasts with no control, then back to the menu
        g.step(600, Keys.Up);
        // After 600 steps the car is at rest, and the three seconds stopped plus the one-second
        // fade have led back to the menu.
        Assert.Equal(0, g.gLU.gArrVehicle[0].getYVel());
        Assert.Equal(structGameState.cnstIntMenu, g.state());
    }
}
