using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void gameSceneStarts()
    {
        World.start("Game");
        Engine.Run(3);
        Assert.True(Config.isPlayingGame());
    }
}
