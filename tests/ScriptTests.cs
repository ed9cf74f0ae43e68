using System;
using UnityEngine;
using Xunit;

// One class, so no two tests share the engine's static state at once.
public class ScriptTests
{
    /// <summary>
    /// An empty frame clears the button state an earlier test left behind, so a button held in a
    /// test's first frame reads as newly pressed.
    /// </summary>
    public ScriptTests() { PlayerLoop.Frame(0); }

    static Transform Child(Transform parent, float localYaw)
    {
        var transform = new GameObject().transform;
        transform.parent = parent;
        transform.localRotation = Quaternion.Euler(0, localYaw, 0);
        return transform;
    }

    /// <summary>
    /// Rounding can give 360 for a yaw just below it, such as 359.999, and the % 360 turns that
    /// into 0.
    /// </summary>
    static float Yaw(Transform transform) => MathF.Round(transform.eulerAngles.y, 2) % 360;

    [Fact]
    public void FirstHelperStaysAndLaterCopyDestroysItself()
    {
        GameObject first = new(), copy = new();
        first.AddComponent<DontDestroyOnLoadHelper>();
        copy.AddComponent<DontDestroyOnLoadHelper>();
        Assert.True(first != null && copy == null);
    }

    [Theory]
    [InlineData(270, 300)]
    [InlineData(90, 120)]
    public void AutoturnTurnsBodyAtOnce(float headYaw, float bodyYaw)
    {
        var script = new GameObject().AddComponent<autoturn>();
        script.camera = Child(null, headYaw);
        script.body = Child(null, 0);
        script.body.localRotation = Quaternion.Euler(20, 30, 10);
        PlayerLoop.Frame(0.25f, "lookback");
        var angles = script.body.localEulerAngles;
        // Both cases expect the head's yaw plus 30, the body's yaw before the frame: 270 gives 300
        // and 90 gives 120.
        Assert.Equal((0f, bodyYaw, 0f), (angles.x, Yaw(script.body), angles.z));
    }

    // Root (the rig) under the player and the camera (centre eye) under root, as the example joins them.
    static autoturn1 Autoturn1(float headYaw)
    {
        var player = new GameObject();
        var script = player.AddComponent<autoturn1>();
        script.player = player.transform;
        script.rig = new GameObject().AddComponent<OVRCameraRig>();
        (script.root = script.rig.transform).parent = player.transform;
        script.camera = script.rig.centerEyeAnchor = Child(script.root, headYaw);
        script.body = Child(null, 300);
        return script;
    }

    [Theory]
    [InlineData(90, 345, 30)]
    [InlineData(270, 255, 210)]
    public void Autoturn1TurnsBodyOverOneSecond(float headYaw, float halfwayYaw, float finalYaw)
    {
        var script = Autoturn1(headYaw);
        PlayerLoop.Frame(0.25f, "lookback");
        PlayerLoop.Frame(0.25f);
        PlayerLoop.Frame(0.25f);
        // The expected values put the body halfway in angle after three frames: 300 to 345 on the
        // way to 30, or 300 to 255 on the way to 210.
        Assert.Equal(halfwayYaw, Yaw(script.body));
        PlayerLoop.Frame(0.25f);
        Assert.Equal(finalYaw, Yaw(script.body));
    }

    [Fact]
    public void Autoturn1TurnsPlayerToHeadAndKeepsRoot()
    {
        var script = Autoturn1(40);
        script.root.localPosition = new Vector3 { x = 1, z = 2 };
        script.root.localRotation = Quaternion.Euler(0, 10, 0);
        PlayerLoop.Frame(0.25f);
        // Before the frame the head's world yaw is 10 + 40 = 50, and root sits at world yaw 10 and
        // x 1. The player must turn to 50 while root keeps its world pose.
        Assert.Equal((50f, 10f, 1f), (Yaw(script.player), Yaw(script.root), MathF.Round(script.root.position.x, 3)));
    }

    [Fact]
    public void LookbackTurnsBackByWhatTheHeadTurnedWhileHeld()
    {
        var player = new GameObject();
        var script = player.AddComponent<lookback>();
        script.camera = Child(player.transform, 350);
        PlayerLoop.Frame(0.25f, "lookback");
        script.camera.localRotation = Quaternion.Euler(0, 20, 0);
        PlayerLoop.Frame(0.25f);
        // The head turned +30 across 0, from 350 to 20, so the player is expected at 0 - 30 = 330.
        Assert.Equal(330, Yaw(player.transform));
    }
}
