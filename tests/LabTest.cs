using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine holds one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the example's scene and drives it with the example's typed lines.</summary>
public abstract class LabTest
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly LabScene scene;

    protected LabTest(bool stereo = false)
    {
        scene = new LabScene(stereo);
        Program.scene = scene;
        Player.log = output;
    }

    protected IVirtualLabStatePattern Navigation => scene.logic.GetComponent<IVirtualLabStatePattern>();
    protected State_RenderingPattern Rendering => scene.logic.GetComponent<State_RenderingPattern>();
    protected GUI_startupPopup Popup => scene.logic.GetComponent<GUI_startupPopup>();
    protected Vector3 Root => scene.cardboardMain.transform.position;

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line, output);
    }

    /// <summary>Past the splash screen and its fade-in.</summary>
    protected void AfterSplash() => Run("turn 0 0 2.6");

    /// <summary>Keeps looking at name, a frame at a time, until the navigation reaches state.</summary>
    protected void LookUntil(string name, IVirtualLabState state)
    {
        for (int i = 0; i < 900 && Navigation.currentState != state; i++) Run("look " + name + " 0");
        Assert.Same(state, Navigation.currentState);
    }

    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static List<string> Drawn(string camera) => Get<Camera>(camera).drawn;
}
