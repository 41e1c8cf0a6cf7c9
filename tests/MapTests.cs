using StandIn;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void Smoke()
    {
        SceneWidget widget = MapScene.Build();
        Engine.Run(2f);
        Assert.True(widget != null);
    }
}
