/*
 * Round-trips a high score through clsStorage, which connects by way of testMain.connectStorage,
 * and then checks both load and save against a save path that cannot be opened.
 */
using System.IO;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using monacoGP_XNA;
using Xunit;

public class storageTests
{
    [Fact]
    public void savesTheBestAndLoadsItBackEvenWhenTheNewFileIsShorter()
    {
        clsStorage storage = testMain.connectStorage();
        Assert.True(storage.isAttempted());
        Assert.True(storage.isConnected());

        Assert.True(storage.saveHighScore(new highScoreData(123456789, "LONGINITIALS", "", true, true)));
        // The load below must read 7, not a mix with the longer first record.
        Assert.True(storage.saveHighScore(new highScoreData(7, "", "", true, true)));

        highScoreData loaded = testMain.connectStorage().loadHighScore();
        Assert.Equal(7, loaded.mintBestScore);
        Assert.True(loaded.mblnExists);

        //...a save file that cannot be opened: the load falls back to no best and the save says it failed
        Directory.CreateDirectory(Path.Combine(new StorageDevice().OpenContainer("monacoGP_XNA").Path, "blocked.sav"));
        clsStorage blocked = testMain.connectStorage("blocked.sav");
        Assert.Equal(0, blocked.loadHighScore().mintBestScore);
        Assert.False(blocked.saveHighScore(new highScoreData(7, "", "", true, true)));
    }
}
