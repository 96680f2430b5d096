/*
 * Drives the two waypoint scripts through Host, which places a tagged player, sets script fields
 * by name, runs Awake and Start, then advances 0.02 s physics steps. Each test checks position,
 * facing, velocity and the playing clip after a fixed number of steps. A player at 50,0,50 stays
 * far off so the patrol runs undisturbed, while a nearer player makes the scripts halt.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one after another in the stand-in's shared scene.
public class WaypointTests
{
    static Host Run(int steps, string script, string player, params string[] rest)
    {
        var host = new Host(script, player, rest);
        for (int i = 0; i < steps; i++) host.Step();
        return host;
    }

    /// <summary>
    /// Compares by straight-line distance, so the tolerance bounds the error over all three axes
    /// together.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, $"{actual} is not {expected}");
    }

    [Theory]
    [InlineData("oneWayPoint", "WalkForward_OnFire")]
    [InlineData("oneWayPoint1", "Fly")]
    public void PatrolsItsRoute(string script, string clip)
    {
        // The character starts at the origin, since its transform is never moved, and patrols
        // (0,0,10) then (10,0,10).
        Host host = Run(2, script, "50,0,50", "0,0,10", "10,0,10");
        Transform t = host.character.transform;
        // At 4 units a second one step moves 4 × 0.02 = 0.08, so two steps give one step's worth
        // of travel.
        Near(new Vector3(0, 0, 0.08f), t.position, 0.001f);  // 4 units a second
        Near(new Vector3(0, 0, 1), t.forward);
        Assert.Equal(clip, host.script.animation.playing);
        for (int i = 0; i < 120; i++) host.Step();
        Near(new Vector3(1, 0, 0), t.forward, 0.1f);  // past (0,0,10), heading for (10,0,10)
        Assert.InRange(t.position.z, 9, 10);
        for (int i = 0; i < 130; i++) host.Step();
        // After 252 steps the body is expected to move along −x at full speed, back toward the
        // first waypoint.
        Near(new Vector3(-4, 0, 0), host.script.rigidbody.velocity, 0.1f);  // looped back
        Assert.Equal(clip, host.script.animation.playing);
    }

    [Fact]
    public void WalkerHaltsFacingThePlayer()
    {
        Host host = Run(300, "oneWayPoint", "5,0,14", "0,0,10", "10,0,10");
        Vector3 at = host.character.transform.position;
        Assert.True(Vector3.Distance(new Vector3(5, 0, 14), at) < 6);
        Near(Vector3.zero, host.script.rigidbody.velocity, 0.001f);
        Near((new Vector3(5, 0, 14) - at).normalized, host.character.transform.forward);
        Assert.Equal("Idle", host.script.animation.playing);
        // The distance is truncated to whole units: 5.9 counts as 5, 6 does not.
        host = Run(1, "oneWayPoint", "5.9,0,0");
        Assert.Equal("Idle", host.script.animation.playing);
        Near(new Vector3(1, 0, 0), host.character.transform.forward);
        Assert.Equal("WalkForward_OnFire", Run(1, "oneWayPoint", "6,0,0").script.animation.playing);
    }

    [Fact]
    public void FlyerHaltsKeepingItsFacing()
    {
        Host host = Run(300, "oneWayPoint1", "5,0,14", "0,0,10", "10,0,10");
        Assert.True(Vector3.Distance(new Vector3(5, 0, 14), host.character.transform.position) < 6);
        Near(Vector3.zero, host.script.rigidbody.velocity, 0.001f);
        Near(new Vector3(1, 0, 0), host.character.transform.forward, 0.1f);  // the way it flew
        Assert.Equal("Idle1", host.script.animation.playing);
    }

    [Theory]
    [InlineData("oneWayPoint", "Idle")]
    [InlineData("oneWayPoint1", "Idle1")]
    public void StopsAfterTheLastWaypointWithoutLoop(string script, string clip)
    {
        // "loop=false" is set through reflection on a field named loop, and Convert.ChangeType
        // parses it to the field's type.
        Host host = Run(300, script, "50,0,50", "loop=false", "0,0,10", "10,0,10");
        Vector3 at = host.character.transform.position;
        Assert.True(Vector3.Distance(new Vector3(10, 0, 10), at) < 1);
        Near(Vector3.zero, host.script.rigidbody.velocity, 0.001f);
        // One more step must leave the body in place, which shows it has stopped rather than
        // paused for a frame.
        host.Step();
        Near(at, host.character.transform.position, 0.001f);
        Near(new Vector3(1, 0, 0), host.character.transform.forward, 0.1f);  // still the way it went
        Assert.Equal(clip, host.script.animation.playing);
    }
}
