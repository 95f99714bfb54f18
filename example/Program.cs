using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the lab: builds the scene, then reads typed lines that play the head tracker
/// and the touch screen, steps frames at 60 per second, and prints a status line after each step.
/// </summary>
public static class Program
{
    public static LabScene scene;

    /// <summary>"stereo" as the first argument builds the head rig alone in Stereo mode.</summary>
    public static void Main(string[] args)
    {
        scene = new LabScene(args.Length > 0 && args[0] == "stereo");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line, Console.Out);
    }

    /// <summary>One typed line; an unknown line or name is reported and skipped.</summary>
    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        output.WriteLine("> " + string.Join(" ", words));
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // show takes the rest of the line as the name; look and geometry end with one more word.
        string name = string.Join(" ", words.Skip(1).Take(words[0] == "show" ? words.Length - 1 : words.Length - 2));
        GameObject target = Find(name);
        Transform head = scene.head.transform;
        switch (words[0])
        {
            case "look" when words.Length >= 3 && target != null && numbers[^1] >= 0:
                Run(numbers[^1], () => head.LookAt(target.transform.position));
                break;
            case "turn" when words.Length == 4 && numbers.All(n => !float.IsNaN(n)):
                Run(numbers[2], () => head.rotation = Quaternion.Euler(numbers[1], numbers[0], 0));
                break;
            case "tap" when words.Length == 3 && numbers.All(n => !float.IsNaN(n)):
                Player.Tap(numbers[0], numbers[1]);
                Run(0, null);
                break;
            case "geometry" when words.Length >= 3 && target != null && scene.logic != null && (words[^1] == "on" || words[^1] == "off"):
                scene.logic.GetComponent<State_RenderingPattern>().TriggerGeometryOnOff(new[] { target }, words[^1] == "on");
                Run(0, null);
                break;
            case "farclip" when words.Length == 2 && scene.logic != null && (words[1] == "reset" || !float.IsNaN(numbers[0])):
                IVirtualLabStatePattern navigation = scene.logic.GetComponent<IVirtualLabStatePattern>();
                if (words[1] == "reset") navigation.ResetWorldcamFarClip();
                else navigation.SetWorldcamFarClip(numbers[0]);
                Run(0, null);
                break;
            case "snap" when scene.logic != null:
                Player.scene.Select(g => g.GetComponent<ScreenshotOfCam>()).First(s => s != null).snap = true;
                Run(0, null);
                break;
            case "show" when target != null:
                Show(target, output);
                return;
            case "look" or "geometry" when words.Length >= 3 && target == null:
            case "show" when words.Length >= 2:
                output.WriteLine("unknown object: " + name);
                return;
            default:
                output.WriteLine("unknown line: " + line.Trim());
                return;
        }
        output.WriteLine(Status());
    }

    /// <summary>The frames of these seconds (at least one), with the head set before each.</summary>
    static void Run(float seconds, Action headTracker)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Player.frameStep));
        for (int i = 0; i < frames; i++)
        {
            headTracker?.Invoke();
            Player.Step();
        }
    }

    /// <summary>An object by name: an active one first, else any, prefabs and inactive ones included.</summary>
    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? Player.scene.FirstOrDefault(g => g.name == name);

    public static string Status()
    {
        string status = FormattableString.Invariant($"t={Time.realtimeSinceStartup:F2}s");
        if (scene.logic != null)
        {
            IVirtualLabStatePattern navigation = scene.logic.GetComponent<IVirtualLabStatePattern>();
            State_RenderingPattern rendering = scene.logic.GetComponent<State_RenderingPattern>();
            float fade = rendering.fadingPhase ? rendering.mat_fade.color.a : rendering.fadeIndependentMat.color.a;
            status += FormattableString.Invariant($" nav={navigation.currentState?.GetType().Name} gaze={navigation.gazingCurrentGazeLevel:F2} cursor={rendering.cursorAnimationFrameNow} render={rendering.currentState?.GetType().Name}");
            status += FormattableString.Invariant($" root={scene.cardboardMain.transform.position} popup={(scene.logic.GetComponent<GUI_startupPopup>().GUI_popupActive ? "shown" : "hidden")} shades={(rendering.effects_shadesActive ? "on" : "off")} fade={fade:F2}");
            return status;
        }
        return status + " root=" + scene.cardboardMain.transform.position;
    }

    /// <summary>
    /// The object, then per component its public fields and what its public Return methods give; a
    /// camera adds what it drew in the last frame.
    /// </summary>
    public static void Show(GameObject g, TextWriter output)
    {
        output.WriteLine($"{g.name}: active={g.activeInHierarchy} position={g.transform.position} rotation={g.transform.eulerAngles} tag={g.tag} layer={g.layer}");
        foreach (Component c in g.GetComponents<Component>())
        {
            FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            MethodInfo[] returns = c.GetType().GetMethods().Where(m => m.Name.StartsWith("Return") && m.GetParameters().Length == 0).ToArray();
            string values = string.Join(", ", fields.Where(f => f.Name != "drawn").Select(f => f.Name + "=" + Format(f.GetValue(c)))
                .Concat(returns.Select(m => m.Name + "()=" + Format(m.Invoke(c, null)))));
            if (c is Transform t) values = "parent=" + Format(t.parent?.gameObject) + ", children=" + t.childCount;
            output.WriteLine("  " + c.GetType().Name + ": " + values);
            if (c is Camera cam) foreach (string drawn in cam.drawn) output.WriteLine("    drew " + drawn);
        }
    }

    static string Format(object value) => value switch
    {
        null => "null",
        Material m => m.name + " " + m.color,
        Texture t => t.ToString(),
        UnityEngine.Object o => o.name,
        LayerMask l => l.value.ToString(CultureInfo.InvariantCulture),
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        ICollection c => "[" + c.Count + "]",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
