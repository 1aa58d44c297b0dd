using System.IO;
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
        Assert.True(storage.saveHighScore(new highScoreData(7, "", "", true, true)));

        highScoreData loaded = testMain.connectStorage().loadHighScore();
        Assert.Equal(7, loaded.mintBestScore);
        Assert.True(loaded.mblnExists);
    }
}
