// Stand-in for the Unity engine: Camera, renderers, materials and blank art (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        /// The first enabled camera on an active object.
        public static Camera main
        {
            get
            {
                // Any enabled camera qualifies here; Unity's Camera.main needs the MainCamera tag.
                foreach (var go in Engine.AllGameObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // A plain orthographic view centred on the camera, 5 units being half the view height.
        static float UnitsPerPixel => 2f * 5f / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (w.x - c.x) / UnitsPerPixel, Screen.height / 2f + (w.y - c.y) / UnitsPerPixel, w.z - c.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 s = WorldToScreenPoint(w);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public bool RenderToCubemap(Cubemap cubemap) => true;
    }

    public class Renderer : Component
    {
        bool ownMaterial;
        public Material sharedMaterial;
        /// Like Unity: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            // The copy keeps the source's name here; Unity appends " (Instance)".
            get { if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; } return sharedMaterial; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Material() { }
        internal Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public void SetColor(string name, Color color) => colors[name] = color;
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Cubemap : Object
    {
        public Cubemap(int width, TextureFormat textureFormat, bool mipChain) { }
    }

    public class Font : Object
    {
    }

    public static class RenderSettings
    {
        public static Cubemap customReflection;
    }
}
