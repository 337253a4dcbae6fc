using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void Play_starts_level_one()
    {
        Play();
        Assert.Equal(1, Game.levelManager.currLevelIndex);
        Assert.True(Config.Game.BeginGame);
    }
}
