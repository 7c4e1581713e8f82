using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayTests
{
    [Fact]
    public void Starts()
    {
        Commands.Start();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
