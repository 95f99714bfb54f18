/*
 * Checks the gaze-driven navigation states: filling and draining the gaze, walking to waypoints,
 * flying in to an explorable object and back out, and the gaze lock. Each test starts after the
 * splash. LookUntil steps one frame at a time and fails if the state is not reached within 900
 * frames.
 */
using UnityEngine;
using Xunit;

public class NavigationTests : LabTest
{
    public NavigationTests() => AfterSplash();

    [Fact]
    public void GazeAtAWaypointFillsTheCursorThenWalksThereAndIdles()
    {
        LookUntil("Waypoint Window", Navigation.stateGazingAct);
        LookUntil("Waypoint Window", Navigation.stateMoving);
        // A full gaze leaves the cursor on frame 7 as the walk begins.
        Assert.Equal(7, Rendering.cursorAnimationFrameNow);
        LookUntil("Waypoint Window", Navigation.stateIdle);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 5), Root) < 0.1f);
        Assert.Equal(0, Navigation.gazingCurrentGazeLevel);
        Assert.Same(Find("Waypoint Window"), Navigation.waypoint_currentlyActive);

        // Looking again at the waypoint the user stands on starts no new gaze.
        Run("look Waypoint Window 1");
        Assert.Same(Navigation.stateIdle, Navigation.currentState);

        // Calls the transition directly, which moves the state from idle to moving without any
        // gaze.
        Navigation.currentState.StateVL_toMoving();
        Assert.Same(Navigation.stateMoving, Navigation.currentState);
    }

    [Fact]
    public void LookingAwayDrainsTheGazeAtThirtyPercentBackToIdle()
    {
        Run("look Waypoint Window 0.2", "turn 0 -60 0");
        Assert.Same(Navigation.stateGazingDecl, Navigation.currentState);
        float level = Navigation.gazingCurrentGazeLevel;
        Run("turn 0 -60 0.5");
        // Half a second away drains 0.15, which is 30% of a full gaze per second.
        Assert.Equal(level - 0.15f, Navigation.gazingCurrentGazeLevel, 0.01f);
        LookUntil("Info Sign", Navigation.stateIdle);
        Assert.Equal(0, Navigation.gazingCurrentGazeLevel);
        Assert.Equal(0, Rendering.cursorAnimationFrameNow);
    }

    [Fact]
    public void GazeResumesOnTheSameWaypointAndRestartsOnAnotherOne()
    {
        Run("look Waypoint Window 0.2", "turn 0 -60 0.1", "look Waypoint Window 0");
        float level = Navigation.gazingCurrentGazeLevel;
        Assert.Same(Navigation.stateGazingAct, Navigation.currentState);
        // Looking back at the same waypoint keeps the level it had built up rather than starting
        // again from zero.
        Assert.True(level > 0.3f);

        Run("turn 0 -60 0.1", "look Waypoint Start 0");
        Assert.Same(Find("Waypoint Start"), Navigation.gazingGazeTarget);
        Assert.Equal(0, Navigation.gazingCurrentGazeLevel);
        LookUntil("Waypoint Start", Navigation.stateGazingAct);
    }

    [Fact]
    public void AnotherExplorableObjectRestartsTheGazeFromZero()
    {
        Run("look Microscope 0.6", "look Shade Goggles 0");
        // Restarted from zero, one frame at 0.9 per second gives 0.9/60, about 0.015.
        Assert.Equal(0.9f / 60, Navigation.gazingCurrentGazeLevel, 0.001f);
    }

    [Fact]
    public void AnExplorableObjectBeyondTheDistanceLimitStartsNoGaze()
    {
        // Nine units away, the microscope is beyond the distance limit, so even a full second of
        // looking leaves the state idle.
        Find("Microscope").transform.position = new Vector3(0, 1.6f, 9);
        Run("look Microscope 1");
        Assert.Same(Navigation.stateIdle, Navigation.currentState);
        Assert.Equal(0, Navigation.gazingCurrentGazeLevel);
    }

    [Fact]
    public void GazeAtAnExplorableObjectFliesInWithTheFadeThenEntersDetailMode()
    {
        LookUntil("Microscope", Navigation.stateExploreTo);
        Run("look Microscope 0.5");
        Assert.True(Rendering.fadingPhase);
        // During the fly-in the fade's alpha equals the share of the distance covered, and the
        // fade is the last thing drawn.
        Assert.Equal(Rendering.mat_fade.color.a, Navigation.moving_distanceUserToObjectPercentage);
        Assert.StartsWith("DrawTexture (x:0.00, y:0.00, width:1920.00, height:1080.00) fade material=fade", Drawn("Main Camera CYBERO")[^1]);

        LookUntil("Microscope", Navigation.stateExploring);
        Transform detail = Find("Microscope Detail").transform;
        Assert.True(detail.gameObject.activeSelf);
        Assert.Same(Find("Waypoints"), Navigation.virtualLab_Ref_waypoints);
        Assert.Same(Find("ENV"), Navigation.virtualLab_Ref_environment);
        Assert.All(new[] { "Obviro VirtualLab Setup", "ENV", "Waypoints" }, name => Assert.False(Find(name).activeSelf));
        Assert.Equal(2, Get<Camera>("CYBERO_MonoCamPass1(Prefab)").farClipPlane);
        Assert.Equal(0.34f, RenderSettings.ambientIntensity);
        Assert.False(Rendering.fadingPhase);
        Assert.True(Rendering.fadeIndependentTrigger);
        // On arrival the root stands at (40, 0, -3). The detail object stays level, with forward.y
        // near 0, and faces the viewer within 0.05.
        Assert.True(Vector3.Distance(new Vector3(40, 0, -3), Root) < 0.02f);
        Assert.Equal(0, detail.forward.y, 0.01f);
        Vector3 toViewer = new Vector3(Root.x - detail.position.x, 0, Root.z - detail.position.z).normalized;
        Assert.True(Vector3.Distance(toViewer, detail.forward) < 0.05f);
        Assert.Contains("hovering: initialised", output.ToString());
    }

    [Fact]
    public void GazeAtTheExitMarkerReturnsToTheActiveWaypointAndLocksTheGazeForAWhile()
    {
        LookUntil("Microscope", Navigation.stateExploring);
        Run("look Exit Marker 0.5", "turn 0 -60 0");
        LookUntil("Hull", Navigation.stateExploring);
        LookUntil("Exit Marker", Navigation.stateExploreFrom);
        Run("look Exit Marker 0");
        Assert.Same(Navigation.stateIdle, Navigation.currentState);
        Assert.Equal(Vector3.zero, Root);
        Assert.False(Find("Microscope Detail").activeSelf);
        Assert.All(new[] { "Obviro VirtualLab Setup", "ENV", "Waypoints" }, name => Assert.True(Find(name).activeSelf));
        Assert.Equal(12, Get<Camera>("CYBERO_MonoCamPass1(Prefab)").farClipPlane);
        Assert.True(Navigation.gazeLockActive);

        // The lock outlasts 2.9 s of looking but has ended within a further 0.3 s, after which the
        // gaze starts again.
        Run("look Waypoint Window 2.9");
        Assert.Same(Navigation.stateIdle, Navigation.currentState);
        Run("look Waypoint Window 0.3");
        Assert.False(Navigation.gazeLockActive);
        Assert.Same(Navigation.stateGazingAct, Navigation.currentState);
    }
}
