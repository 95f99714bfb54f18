/*
 * Checks what the main camera draws and how the startup popup answers taps, by driving a fresh
 * scene with typed turn, look and tap lines and comparing the camera's recorded drawing lines as
 * exact text. Most tests first get past the splash with AfterSplash.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CompositingTests : LabTest
{
    /// <summary>
    /// The 1920x1080 default screen, written the way a full-screen rectangle appears in the
    /// recorded drawing lines.
    /// </summary>
    const string FullScreen = "(x:0.00, y:0.00, width:1920.00, height:1080.00)";

    [Fact]
    public void SplashScreenComesFirstThenTheEyesFadeIn()
    {
        Run("turn 0 0 0.3", "tap 960 540");
        Assert.Same(Rendering.splashscreenMode, Rendering.currentState);
        Assert.Equal(new[] { "DrawTexture " + FullScreen + " splash material=layering pass1 alpha=1" }, Drawn("Main Camera CYBERO"));
        Assert.True(Popup.GUI_popupActive);

        Run("turn 0 0 0.25");
        Assert.Same(Rendering.stateMoveMode, Rendering.currentState);
        List<float> opacities = new List<float>();
        // One frame per pass, sampling the fade material's alpha until the trigger drops; at a
        // frameStep of 1/60, 118 to 122 samples is about two seconds of fade.
        while (Rendering.fadeIndependentTrigger)
        {
            Assert.StartsWith("DrawTexture " + FullScreen + " fade independent", Drawn("Main Camera CYBERO").Last());
            opacities.Add(Rendering.fadeIndependentMat.color.a);
            Run("turn 0 0 0");
        }
        Assert.InRange(opacities.Count, 118, 122);
        Assert.True(opacities[0] > 0.95f && opacities[^1] < 0.02f);
        // A list equal to its own descending sort can only fall or hold, so any rise in opacity
        // fails here.
        Assert.Equal(opacities.OrderByDescending(o => o), opacities);
        Run("turn 0 0 0.1", "tap 960 540");
        Assert.False(Popup.GUI_popupActive);
    }

    [Fact]
    public void FadeMaterialIsResetToTheStartOpacityOnceAnIndependentFadeHasEnded()
    {
        Run("turn 0 0 1");
        Assert.True(Rendering.fadeIndependentTrigger);
        // Changed mid-fade, the start opacity still sets the reset alpha to 0.25, so the reset
        // reads the field when the fade ends.
        Rendering.fadeIndependentOpacityStart = 0.25f;
        Run("turn 0 0 2");
        Assert.False(Rendering.fadeIndependentTrigger);
        Color reset = Rendering.fadeIndependentMat.color;
        Assert.Equal((0f, 0f, 0f, 0.25f), (reset.r, reset.g, reset.b, reset.a));
    }

    [Fact]
    public void EyesAreDrawnSideBySideWithACursorFrameThatFollowsTheGazeLevel()
    {
        AfterSplash();
        Run("look Waypoint Window 0.2");
        Assert.Same(Navigation.stateGazingAct, Navigation.currentState);
        // At a quarter of the gaze the cursor shows frame 2, the _02 image. Each eye is half the
        // screen wide, and the 96-pixel cursor sits at y 492, which is (1080 - 96) / 2.
        Navigation.gazingCurrentGazeLevel = 0.25f;
        Run("look Waypoint Window 0");
        Assert.Equal(2, Rendering.cursorAnimationFrameNow);
        Assert.Equal(new[]
        {
            "DrawTexture (x:-52.00, y:0.00, width:960.00, height:1080.00) RenderTexture 1434x2867 material=layering pass1 alpha=1",
            "DrawTexture (x:1012.00, y:0.00, width:960.00, height:1080.00) RenderTexture 1434x2867 material=layering pass1 alpha=1",
            "DrawTexture (x:390.00, y:492.00, width:96.00, height:96.00) V4_juliaSeq3_02 material=cursor alpha=1",
            "DrawTexture (x:1434.00, y:492.00, width:96.00, height:96.00) V4_juliaSeq3_02 material=cursor alpha=1",
        }, Drawn("Main Camera CYBERO"));
    }

    [Fact]
    public void GazingAtTheShadeObjectTogglesTheShadeOverlays()
    {
        AfterSplash();
        LookUntil("Shade Goggles", Navigation.stateGazingAct);
        LookUntil("Shade Goggles", Navigation.stateIdle);
        Assert.True(Rendering.effects_shadesActive);
        Assert.True(Navigation.gazeLockActive);
        List<string> drawn = Drawn("Main Camera CYBERO");
        // One full-screen overlay per eye, shifted 20 pixels in opposite directions.
        Assert.Contains(drawn, d => d.StartsWith("DrawTexture (x:20.00, y:0.00, width:1920.00, height:1080.00) shades left"));
        Assert.Contains(drawn, d => d.StartsWith("DrawTexture (x:-20.00, y:0.00, width:1920.00, height:1080.00) shades right"));

        LookUntil("Shade Goggles", Navigation.stateGazingAct);
        LookUntil("Shade Goggles", Navigation.stateIdle);
        Assert.False(Rendering.effects_shadesActive);
        Assert.DoesNotContain(Drawn("Main Camera CYBERO"), d => d.Contains("shades"));
    }

    [Fact]
    public void TapsHideThePopupOrShowItThroughTheInfoButton()
    {
        AfterSplash();
        // Only two spots act here: 960,900 hides the popup and 960,1000 shows it. Taps at the top
        // left or the centre leave it as it is.
        Run("tap 100 100");
        Assert.True(Popup.GUI_popupActive);
        Run("tap 960 1000");
        Assert.True(Popup.GUI_popupActive);
        Run("tap 960 900");
        Assert.False(Popup.GUI_popupActive);
        Run("tap 960 540");
        Assert.False(Popup.GUI_popupActive);
        Run("tap 960 1000");
        Assert.True(Popup.GUI_popupActive);
    }
}
