/*
 * Checks game rules on freshly built objects, with no state shared between tests: route branching,
 * which swaps tile arrays and camera offsets and names the stages ahead; the crash penalty on
 * score and high score; duplicate refusal in the request queue; and the collision boxes of player
 * and AI cars.
 */
using monacoGP_XNA;
using Xunit;

public class ruleTests
{
    [Fact]
    public void routeBranchesBySideMovesTilesAndCameraAndNamesTheNextStages()
    {
        clsTile[][] stages = { new clsTile[8], new clsTile[8], new clsTile[8], new clsTile[8], new clsTile[8], new clsTile[8] };
        // The last six values are picked by level ID: after setPath the test expects getYOffSet to
        // be 1000 plus the level, e.g. level 2 gives 1002.
        clsCamera cam = new clsCamera(480, 0, 1000, 1280, 720, 1001, 1002, 1003, 1004, 1005);
        clsTile[] current = null;
        clsGameState gs = new clsGameState();

        // Before any path is set there is no next level and no stage text.
        Assert.Equal(0, gs.getNextLevelID(300));
        Assert.Equal("", gs.getStagesByPath());

        int[] route = { 0, 2, 5 };
        // Argument 140 should give the first column and 141 the second; e.g. level 0 branches to 1
        // or 2, and level 5 is last, so both give 0.
        int[,] nextLeftRight = { { 1, 2 }, { 4, 5 }, { 0, 0 } };
        // The two next stage names are joined by a fixed run of spaces; the last stage has none
        // ahead.
        string[] stagesAhead = { "STAGE B                 STAGE C", "STAGE E                 STAGE F", "" };
        for (int i = 0; i < route.Length; i++)
        {
            gs.setLevelID(route[i]);
            // Both current and cam are passed by ref, and current is expected to become the very
            // array for the set level.
            gs.setPath(0, ref current, stages[0], stages[1], stages[2], stages[3], stages[4], stages[5], ref cam);
            Assert.Same(stages[route[i]], current);
            Assert.Equal(1000 + route[i], cam.getYOffSet());
            Assert.Equal(stagesAhead[i], gs.getStagesByPath());
            Assert.Equal(nextLeftRight[i, 0], gs.getNextLevelID(140));
            Assert.Equal(nextLeftRight[i, 1], gs.getNextLevelID(141));
        }
        // The visited levels come back in the order they were set.
        Assert.Equal(new[] { 0, 2, 5 }, gs.getPropPathTAKEN(false));

        //...scrolling past the top of a stage wraps to its start
        cam.setYOffSet(-1);
        // Level 5 is current, so -1 wraps to its start offset 1005 from the constructor.
        Assert.Equal(1005, cam.getYOffSet());

        //...the left branch B leads to D or E
        gs.resetPathTaken();
        gs.setLevelID(0);
        gs.setPath(0, ref current, stages[0], stages[1], stages[2], stages[3], stages[4], stages[5], ref cam);
        gs.setLevelID(1);
        gs.setPath(0, ref current, stages[0], stages[1], stages[2], stages[3], stages[4], stages[5], ref cam);
        Assert.Equal("STAGE D                 STAGE E", gs.getStagesByPath());
        Assert.Equal(3, gs.getNextLevelID(140));
        Assert.Equal(4, gs.getNextLevelID(141));
    }

    [Fact]
    public void crashPenaltyTakesOnlyFromScoresOfAHundredAndDragsAnEqualHighScore()
    {
        clsGameState gs = new clsGameState();
        // At score 0 the -100 is dropped rather than taking the score below zero.
        gs.setScore(-100);
        Assert.Equal(0, gs.getScore());

        gs.setScore(300);
        // With no argument the high score takes the current score, 300.
        gs.updateHighScore();
        gs.setScore(-100);
        Assert.Equal(200, gs.getScore());
        Assert.Equal(200, gs.getHighScore());

        // Here the high score is set directly to 500, so it no longer equals the score and stays
        // put.
        gs.updateHighScore(500);
        gs.setScore(-100);
        Assert.Equal(100, gs.getScore());
        Assert.Equal(500, gs.getHighScore());
    }

    [Fact]
    public void queueRefusesDuplicatesAndUsedEntriesUntilReset()
    {
        // Each entry is given the whole array, so it can look for the same request in the others.
        clsQueue[] q = { new clsQueue(), new clsQueue() };
        q[0].enterRequest(10, 97, q);
        // q[0] already holds (10, 97), so q[1] is expected to stay unused.
        q[1].enterRequest(10, 97, q);
        Assert.True(q[0].isUsed());
        Assert.False(q[1].isUsed());

        // A used entry keeps its first tile, 97.
        q[0].enterRequest(12, 98, q);
        Assert.Equal(97, q[0].getTileID());

        // The reset both frees the entry and forgets its request.
        q[0].resetOnGameOver();
        Assert.False(q[0].isUsed());
        Assert.False(q[0].isExists(10, 97));
    }

    [Fact]
    public void playerHitsUseAnInsetBoxAndAICarsTheirWholeBox()
    {
        clsVehicle car = new clsVehicle();
        // A default car at the origin: the player check hits at 23,31 but misses at 24 or 32.
        Assert.True(car.fnIsCollided(23, 31, 0, 0));
        Assert.False(car.fnIsCollided(24, 0, 0, 0));
        Assert.False(car.fnIsCollided(0, 32, 0, 0));

        // The AI check reaches further, hitting at 29,39 and missing at 30 or 40.
        Assert.True(car.fnIsCollidedAI(29, 39, 0, 0));
        Assert.False(car.fnIsCollidedAI(30, 0, 0, 0));
        Assert.False(car.fnIsCollidedAI(0, 40, 0, 0));
    }
}
