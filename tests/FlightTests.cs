using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FlightTests
{
    [Fact]
    public void ThrustSpendsFuelAndPushesForwardThenFuelRefills()
    {
        Host.Reset();
        var craft = new GameObject("Craft");
        var body = craft.AddComponent<Rigidbody>();
        var stats = craft.AddComponent<P_Stats>();
        craft.AddComponent<P_Propulsion>();

        Host.SetKey(KeyCode.W, true);
        Host.Run(1);
        Assert.Equal(stats.MaxFuel - 1, stats.Fuel, 3);
        Assert.True(body.velocity.z > 0 && body.velocity.x == 0 && body.velocity.y == 0);

        Host.SetKey(KeyCode.W, false);
        float empty = stats.Fuel;
        Host.Run(1);
        Assert.True(stats.Fuel > empty);
    }
}

public class DockingTests
{
    [Fact]
    public void JumpOffWithAFullTankSpendsTheTank()
    {
        Host.Reset();
        var craft = new GameObject("Craft");
        var body = craft.AddComponent<Rigidbody>();
        var stats = craft.AddComponent<P_Stats>();
        craft.AddComponent<P_Docking>();
        Host.Frame();
        stats.Docking = true;

        Host.Frame();
        Assert.False(stats.Docking);
        Assert.Equal(0, stats.Fuel, 3);
        Assert.True(body.velocity.z > 0);
    }
}
