using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartCreatesTheDefaultSave()
    {
        StartGame();

        Assert.Contains("Create new save data", EngineHost.Log);
        Assert.Equal(1000, CPlayerData.CoinAmount);
        Assert.Equal(200, CPlayerData.GemAmount);
        Assert.Equal("Robo", CPlayerData.RobotName);
    }
}
