using UnityEngine;
using Xunit;

public class FirstTest : GameTest
{
    [Fact]
    public void NewGameReachesThePlaySceneAtTheBaseCamp()
    {
        NewGame();
        Assert.Equal(DETAILMAP.BASECAMP, Game.stateData.playerLocal);
        Assert.Equal(100, Game.playData.life);
    }
}
