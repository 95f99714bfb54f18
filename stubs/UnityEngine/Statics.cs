// Stand-in for the Unity engine (stubs/UnityEngine): time, screen, application, logging, resources,
// drawing calls, GUI and settings. It is not Unity: the values come from the host (Player).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static string dataPath => Player.dataPath;
        public static bool isEditor => false;
    }

    public class Logger
    {
        public void Log(object message) => Debug.Log(message);
    }

    public static class Debug
    {
        public static readonly Logger logger = new Logger();

        public static void Log(object message) => Player.log.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>The image files under dataPath/Resources/path, ordered by name, as textures.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(folder) || !systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) return new Object[0];
            return Directory.GetFiles(folder)
                .Where(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(Load)
                .ToArray();
        }

        static Object Load(string file)
        {
            byte[] header = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.ReadExactly(header, 0, Math.Min(24, (int)s.Length));
            // A PNG gives its size in the IHDR chunk, big-endian at bytes 16 and 20.
            int Read(int at) => header[at] << 24 | header[at + 1] << 16 | header[at + 2] << 8 | header[at + 3];
            bool png = header[1] == 'P' && header[2] == 'N' && header[3] == 'G';
            return new Texture2D(png ? Read(16) : 0, png ? Read(20) : 0) { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) =>
            Player.rendering?.drawn.Add("DrawTexture " + screenRect + " " + texture + " material=" + mat?.name + " alpha=" + mat?.color.a);

        public static void Blit(Texture source, RenderTexture dest) => Blit(source, dest, null);

        public static void Blit(Texture source, RenderTexture dest, Material mat) =>
            Player.rendering?.drawn.Add("Blit " + source + " -> " + (dest?.ToString() ?? "screen") + " material=" + mat?.name);
    }

    /// <summary>Matrix calls only frame the drawing calls, which draw no pixels here.</summary>
    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>True when the host's tap of this frame lies in position; the first such button uses the tap up.</summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            if (Player.tap is not var (x, y) || !position.Contains(x, y)) return false;
            Player.tap = null;
            return true;
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float ambientIntensity = 1;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        /// <summary>The name the host gave layer 0 to 31, or an empty string.</summary>
        public static string LayerToName(int layer) => Player.layerNames[layer] ?? "";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    /// <summary>Only the namespace is used by the scripts.</summary>
    internal static class Namespace { }
}
