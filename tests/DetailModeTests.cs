/*
 * Checks the detail view of the microscope, that is the hover graphic, the ring animation, the
 * hull's spin and the exit marker, in a scene that is already exploring.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DetailModeTests : LabTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each one gets a fresh scene that has already
    /// entered detail mode.
    /// </summary>
    public DetailModeTests()
    {
        AfterSplash();
        LookUntil("Microscope", Navigation.stateExploring);
    }

    [Fact]
    public void HoverGraphicRisesToItsTargetWithinAFewFramesAndEasesBack()
    {
        Transform graphic = Find("Info Graphic").transform;
        Vector3 start = graphic.position;
        Run("look Info Graphic 0.09");
        Assert.True(Vector3.Distance(Find("Info Graphic Target").transform.position, graphic.position) < 0.01f);
        Run("look Hull 1");
        Assert.True(Vector3.Distance(start, graphic.position) < 0.01f);
    }

    [Fact]
    public void RingHoldsItsFirstFrameThenPlaysEveryFrameOnceInOrder()
    {
        Detailmode_Referencer referencer = Get<Detailmode_Referencer>("Microscope");
        Assert.Same(Find("Hull"), referencer.thisDetailmode_centerpoint);
        Assert.Same(Find("Ring Animation"), referencer.thisDetailmode_lookAroundAnimation);
        Material ring = Get<Renderer>("Ring Animation").material;
        List<string> shown = new List<string>();
        // 780 frames, or 13 s. At frame 170 the ring still holds its first image, and shown keeps
        // only changes, so an extra entry would mean a skipped, repeated or looped frame.
        for (int i = 0; i < 13 * 60; i++)
        {
            Run("look Hull 0");
            if (i == 170) Assert.Equal("RingAnimation_00", ring.mainTexture.name);
            if (shown.LastOrDefault() != ring.mainTexture.name) shown.Add(ring.mainTexture.name);
        }
        Assert.Equal(Enumerable.Range(0, 6).Select(n => "RingAnimation_0" + n), shown);
        Assert.Equal(5, Get<Detailmode_AnimationRing>("Ring Animation").frameNow);
    }

    [Fact]
    public void HullSpinsAndTheExitMarkerTurnsToTheViewer()
    {
        Run("look Hull 2");
        float before = Find("Hull").transform.localRotation.eulerAngles.y;
        Run("look Hull 0");
        // One frame of spin at 25 degrees per second gives 25/60 degrees.
        Assert.Equal(25f / 60, Find("Hull").transform.localRotation.eulerAngles.y - before, 0.001f);
        Transform exit = Find("Exit Marker").transform;
        Vector3 toHead = (scene.head.transform.position - exit.position).normalized;
        Assert.True(Vector3.Distance(toHead, exit.forward) < 0.15f);
    }
}
