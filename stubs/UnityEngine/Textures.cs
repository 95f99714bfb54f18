// Stand-in for the Unity engine (stubs/UnityEngine): textures, render textures, webcams and
// materials. It is not Unity; a texture's pixels exist only where the scripts read or encode them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear }

    /// <summary>Each value is the format's bytes per pixel.</summary>
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;

        public override string ToString() => name != "" ? name : GetType().Name + " " + width + "x" + height;
    }

    public class Texture2D : Texture
    {
        readonly TextureFormat format;
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        byte[] Pixels() => pixels ??= new byte[width * height * (int)format];

        /// <summary>Reads from RenderTexture.active. Rendering draws no pixels, so what it reads is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (RenderTexture.active == null) throw new InvalidOperationException("ReadPixels needs an active RenderTexture.");
            Pixels();
        }

        public byte[] EncodeToPNG()
        {
            using MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(Pixels(), width, height, format == TextureFormat.RGB24 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public int antiAliasing = 1;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public static RenderTexture active;
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public string deviceName;

        /// <summary>The machine's webcams, as the host gives them.</summary>
        public static WebCamDevice[] devices => Player.webcams.Select(n => new WebCamDevice { name = n }).ToArray();

        /// <summary>No device streams here: nothing reads the webcam's pixels.</summary>
        public void Play() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = new Color(1, 1, 1, 1);

        /// <summary>For the host: a material under this name.</summary>
        public Material(string name) { this.name = name; }

        public Material(Material source) : this(source.name + " (Instance)")
        {
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Texture mainTexture => GetTexture("_MainTex");
        public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }
}
