// Stand-in for the Unity engine (stubs/UnityEngine): cameras, lights, renderers and colliders. It is
// not Unity and draws no pixels: a camera's render records what it would draw, for the host to print.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings, VertexLit }

    public class Camera : Behaviour
    {
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public int cullingMask = -1;
        public RenderingPath renderingPath;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        /// <summary>What the last render of this camera drew, a line an item (for the host).</summary>
        public List<string> drawn = new List<string>();

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => Player.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        /// <summary>OnPreRender, the renderers it sees, OnRenderImage where a script has it, OnPostRender.</summary>
        public void Render()
        {
            Camera outer = Player.rendering;
            Player.rendering = this;
            drawn.Clear();
            Player.SendAll(gameObject, "OnPreRender");
            foreach (Renderer r in Player.components.OfType<Renderer>())
            {
                if (r.enabled && r.gameObject.activeInHierarchy && (cullingMask & (1 << r.gameObject.layer)) != 0)
                {
                    drawn.Add("renderer " + r.name + " material=" + r.sharedMaterial?.name + " shadows=" + r.shadowCastingMode + " receive=" + r.receiveShadows);
                }
            }
            MonoBehaviour effect = gameObject.components.OfType<MonoBehaviour>().FirstOrDefault(b => b.enabled && Player.Has(b, "OnRenderImage"));
            if (effect != null) Player.Send(effect, "OnRenderImage", new RenderTexture(Screen.width, Screen.height, 24) { name = name + " image" }, targetTexture);
            Player.SendAll(gameObject, "OnPostRender");
            Player.rendering = outer;
        }

        internal override Component Clone()
        {
            Camera copy = (Camera)base.Clone();
            copy.drawn = new List<string>();
            return copy;
        }
    }

    public class Light : Behaviour { }

    public class NavMeshAgent : Behaviour { }

    public class ReflectionProbe : Behaviour
    {
        /// <summary>How often the probe was rendered (for the host).</summary>
        public int renderCount;

        public int RenderProbe() => ++renderCount;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool receiveShadows = true;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public Material sharedMaterial;
        bool instanced;

        /// <summary>The first read gives the renderer its own copy of its material.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
                instanced = true;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public abstract class Collider : Component
    {
        public bool enabled = true;

        internal abstract bool Intersect(Ray ray, out float distance);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>A ray that starts inside the sphere does not hit it.</summary>
        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 toCenter = transform.TransformPoint(center) - ray.origin;
            float along = toCenter.x * ray.direction.x + toCenter.y * ray.direction.y + toCenter.z * ray.direction.z;
            float squaredMiss = toCenter.magnitude * toCenter.magnitude - along * along;
            distance = along - (float)Math.Sqrt(Math.Max(0, radius * radius - squaredMiss));
            return squaredMiss <= radius * radius && distance >= 0;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest hit on an enabled collider of an active object within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Player.components.OfType<Collider>())
            {
                if (c.enabled && c.gameObject.activeInHierarchy && c.Intersect(ray, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
                    found = true;
                }
            }
            return found;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
