/*
 * Checks the lab scene once the splash has passed: each camera's render filters and their undoing,
 * the blend camera's blit order, PNG screenshots, the mirrored reflection probe, small placing and
 * spinning helpers, and the public calls that toggle geometry, set the clip distance and report
 * rendering values. Each test reads what a camera drew through Drawn, the files on disk, or the
 * captured output text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : LabTest
{
    /// <summary>
    /// Every test starts from the scene after the splash, so no check depends on splash timing.
    /// </summary>
    public SceneTests() => AfterSplash();

    [Fact]
    public void CameraFiltersChangeWhatTheirOwnCameraDrawsAndRestoreIt()
    {
        // The AO and AR cameras each see altered materials or shadow modes, while the cameras
        // checked below see the originals, which shows that each filter undoes its change after
        // its own camera draws.
        Assert.Contains("renderer Lab Shelf material=ao white shadows=On receive=True", Drawn("AO Cam DontRenderLayer"));
        Assert.Contains("renderer Table Lamp material=ao replacement shadows=On receive=True", Drawn("AO Cam RenderOnlySelected"));
        Assert.DoesNotContain(Drawn("AO Cam RenderOnlySelected"), d => d.StartsWith("renderer Lab Wall"));
        Assert.Contains("renderer Lab Wall material=plaster shadows=Off receive=False", Drawn("AO Cam NoShadows"));
        Assert.Contains("renderer Hologram material=hologram (Instance) shadows=ShadowsOnly receive=True", Drawn("AR Cam Foreground"));
        // If any filter left a change behind, these cameras would see ao materials or shadows Off
        // instead of oak, brass and On.
        foreach (string camera in new[] { "CYBERO_MonoCamPass1(Prefab)", "Blend Cam" })
        {
            Assert.Contains("renderer Lab Shelf material=oak (Instance) shadows=On receive=True", Drawn(camera));
            Assert.Contains("renderer Table Lamp material=brass (Instance) shadows=On receive=True", Drawn(camera));
            Assert.Contains("renderer Lab Wall material=plaster shadows=On receive=True", Drawn(camera));
            Assert.Contains("renderer Hologram material=hologram (Instance) shadows=On receive=True", Drawn(camera));
        }
        // Both spotlights must end up enabled after the filtered renders.
        Assert.True(Get<Light>("Spotlight(Kalt)").enabled && Get<Light>("Spotlight(Warm)").enabled);
    }

    [Fact]
    public void BlendCameraBlitsItsImageThenTheBlendedTexture()
    {
        // Comparing whole sequences fixes the order: the camera's own image is blitted first, then
        // the blend overlay.
        Assert.Equal(new[] { "Blit Blend Cam image -> screen material=", "Blit blend overlay -> screen material=blend" }, Drawn("Blend Cam").Where(d => d.StartsWith("Blit")));
    }

    [Fact]
    public void SnapSavesAPngUnderTheDataPath()
    {
        string folder = Path.Combine(Application.dataPath, "Screenshots");
        // Files that already exist are excluded, so Single asserts that exactly one new PNG was
        // written.
        string[] before = Directory.GetFiles(folder, "*.png");
        Run("snap");
        string file = Directory.GetFiles(folder, "*.png").Except(before).Single();
        byte[] png = File.ReadAllBytes(file);
        // Deleting the file before the asserts keeps a failing check from leaving it behind.
        File.Delete(file);
        // The first four bytes are the PNG signature; the eight checked next sit in the IHDR chunk
        // and hold the width and height as big-endian integers.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Equal(new byte[] { 0, 0, 0x1E, 0, 0, 0, 0x10, 0xE0 }, png.Skip(16).Take(8));
        // The snap flag must be false again once the capture is done.
        Assert.False(Get<ScreenshotOfCam>("Screenshot Cam").snap);
        Assert.Contains("Took screenshot to: " + file, output.ToString());
    }

    [Fact]
    public void ReflectionProbeFollowsTheHeadMirroredBelowTheFloor()
    {
        ReflectionProbe probe = Get<ReflectionProbe>("Reflection Probe");
        int renders = probe.renderCount;
        // Looking at the waypoint window until navigation is moving gives the probe frames in
        // which to follow the head.
        LookUntil("Waypoint Window", Navigation.stateMoving);
        Run("look Waypoint Window 1");
        Vector3 head = scene.head.transform.position;
        // The probe mirrors the head's height through y 0: for example, a head at y 1.6 puts the
        // probe at y -1.6.
        Assert.Equal(new Vector3(head.x, -head.y, head.z), probe.transform.position);
        // More than 60 extra renders show that the probe re-renders while it moves.
        Assert.True(probe.renderCount > renders + 60);
    }

    [Fact]
    public void SceneHelpersPlaceTurnAndHideTheirObjects()
    {
        // The sign's forward points from the sign toward the main camera, so the sign faces the
        // viewer.
        Assert.Equal((Camera.main.transform.position - Find("Info Sign").transform.position).normalized, Find("Info Sign").transform.forward);
        Assert.Equal(Find("Table Lamp").transform.position, Find("Lamp Glow").transform.position);
        Assert.False(Get<Renderer>("Welcome Marker").enabled);
        Assert.False(Find("Editor Helper").activeSelf);
        Assert.Equal(new Vector3(0, 0.075f, 0), Find("Blob Shadow").transform.position);
        Assert.DoesNotContain("Exception", output.ToString());

        // A single turn command advances each spinner, and the expected angles encode each
        // spinner's speed and direction.
        string[] spinners = { "Waypoint Start Ring", "Arrow CW", "Arrow CW slow", "Arrow CCW", "Arrow CCW slow" };
        Quaternion[] before = spinners.Select(n => Find(n).transform.localRotation).ToArray();
        Run("turn 0 0 0");
        float[] turned = spinners.Select((n, i) =>
        {
            Vector3 turn = (Quaternion.Inverse(before[i]) * Find(n).transform.localRotation).eulerAngles;
            // Adding y and z reads the spin whichever of those axes a spinner uses; clockwise
            // steps wrap, so -0.7 degrees reads as 359.3.
            return (float)System.Math.Round(turn.y + turn.z, 3);
        }).ToArray();
        Assert.Equal(new[] { 0.333f, 359.3f, 359.7f, 0.7f, 0.3f }, turned);
    }

    [Fact]
    public void StateHostsPublicCallsToggleGeometryClipAndReport()
    {
        Run("geometry Lab Table off");
        Assert.False(Find("Lab Table").activeSelf);
        // A hidden object must also drop out of what pass 1 draws.
        Assert.DoesNotContain(Drawn("CYBERO_MonoCamPass1(Prefab)"), d => d.StartsWith("renderer Lab Table"));
        Run("geometry Lab Table on", "farclip 5");
        Assert.True(Find("Lab Table").activeSelf);
        Assert.Equal(5, Get<Camera>("CYBERO_MonoCamPass1(Prefab)").farClipPlane);
        // Reset brings the clip back to 12 rather than leaving it at 5.
        Run("farclip reset", "show CYBERO_logic");
        Assert.Equal(12, Get<Camera>("CYBERO_MonoCamPass1(Prefab)").farClipPlane);
        // The default first-pass texture matches the Double row in RigTests, 1434x2867.
        Assert.Contains("ReturnFirstPassRT()=RenderTexture 1434x2867", output.ToString());
        Assert.Contains("ReturnWorldCamMatrixFactor()=0.5", output.ToString());
    }
}
