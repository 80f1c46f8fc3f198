using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void Smoke()
    {
        Host.Start(1, 1);
        Assert.Equal(1, Application.loadedLevel);
    }
}
