/*
 * Drives the lab harness to build the camera rig and checks what comes out: the mono rig, the
 * missing-layer alert, the hierarchy helpers, the first-pass texture size for each aspect ratio,
 * and, in a second class built with stereo enabled, the two eye cameras. Inputs such as layer
 * names or the aspect ratio are set before Run, so the rig that the turn command builds picks them
 * up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RigTests : LabTest
{
    [Fact]
    public void MonoRigSwapsTheMainCameraForTheCompositorAndPutsPass1UnderHead()
    {
        Run("turn 0 0 0");
        Camera compositor = Get<Camera>("Main Camera CYBERO");
        // Camera.main returns the compositor only because the original main camera is untagged, as
        // the checks below confirm.
        Assert.Same(compositor, Camera.main);
        Assert.True(compositor.orthographic);
        Assert.Equal(999, compositor.depth);
        Assert.Null(compositor.transform.parent);
        Assert.Same(scene.head.transform, Find("CYBERO_MonoCamPass1(Prefab)").transform.parent);
        // The original camera stays under the head but is deactivated and untagged, so it neither
        // renders nor competes for Camera.main.
        GameObject original = scene.head.transform.Find("Main Camera").gameObject;
        Assert.False(original.activeSelf);
        Assert.Equal("Untagged", original.tag);
        Assert.Contains("Renderlayer 'IGDstereo' successfully detected.", output.ToString());
    }

    [Fact]
    public void AMissingStereoLayerIsReportedAndTheRigIsBuiltAnyway()
    {
        // Clearing slot 29 of the layer names makes the stereo layer lookup fail, yet the rig must
        // still be built afterwards.
        Player.layerNames[29] = null;
        Run("turn 0 0 0");
        Assert.Contains("CYBERO Alert: Renderlayer 'IGDstereo' has not been defined", output.ToString());
        Assert.NotNull(Find("CYBERO_MonoCamPass1(Prefab)"));
    }

    [Fact]
    public void HierarchyHelpersReachEveryChildInactiveOnesIncluded()
    {
        GameObject detail = Find("Microscope Detail");
        // Checking GetComponentsInChildren with inactive included proves that the layer change
        // also reaches hidden descendants.
        CYBERO_StereoRig.ChangeLayers(detail, 7);
        Assert.All(detail.GetComponentsInChildren<Transform>(true), t => Assert.Equal(7, t.gameObject.layer));
        Assert.Same(Find("Hull"), CYBERO_StereoRig.getChildGameObject(detail, "Hull"));
        // The lookup matches whole names, so "Microscope" finds nothing even though the parent is
        // "Microscope Detail".
        Assert.Null(CYBERO_StereoRig.getChildGameObject(detail, "Microscope"));
        // Goggle Strap serves as a control whose layer 25 must survive the change.
        Assert.Equal(25, Find("Goggle Strap").layer);
    }

    /// <summary>
    /// The width stays 1434 for every ratio and only the height grows: for example, Double gives
    /// 2867, about twice the width.
    /// </summary>
    [Theory]
    [InlineData(RT_AspectRatio.Square, 1434)]
    [InlineData(RT_AspectRatio.DINA, 2027)]
    [InlineData(RT_AspectRatio.GoldenRatio, 2320)]
    [InlineData(RT_AspectRatio.Double, 2867)]
    [InlineData(RT_AspectRatio.FourToThree, 1911)]
    public void Pass1RenderTextureIsSizedByTheAspectRatio(RT_AspectRatio ratio, int height)
    {
        scene.logic.GetComponent<CYBERO_CardboardRenderingRes>().selectedAspectRatio = ratio;
        Run("turn 0 0 0");
        RenderTexture target = Get<Camera>("CYBERO_MonoCamPass1(Prefab)").targetTexture;
        Assert.Equal((1434, height), (target.width, target.height));
        // The static accessor must hand back the very texture that the pass-1 camera draws into.
        Assert.Same(target, Rendering.ReturnFirstPassRT());
    }
}

public class StereoRigTests : LabTest
{
    /// <summary>
    /// Passing stereo true makes the fixture build the two-eye rig instead of the mono one.
    /// </summary>
    public StereoRigTests() : base(stereo: true) { }

    [Fact]
    public void StereoRigBuildsTwoEyeCamerasHalfTheIpdApartIntoTheirTextures()
    {
        Run("turn 0 0 0");
        Camera left = Get<Camera>("CYBERO_LeftCam(Prefab)");
        Camera right = Get<Camera>("CYBERO_RightCam");
        // At turn 0 0 0 the eyes sit 0.032 on either side of x 0, which puts them 0.064 apart.
        Assert.Equal((-0.032f, 0.032f), (left.transform.position.x, right.transform.position.x));
        Assert.Equal(("leftRT", "rightRT"), (left.targetTexture.name, right.targetTexture.name));
        Assert.All(new[] { left, right }, c => Assert.Same(scene.head.transform, c.transform.parent));
        // The stereo render object ends inactive, while the compositor stays at the scene root.
        Assert.False(Find("Stereo Render").activeSelf);
        Assert.Null(Get<Camera>("Main Camera CYBERO").transform.parent);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
