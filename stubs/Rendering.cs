// Stand-in of the Unity engine's rendering, animation and audio components. Nothing is drawn or played
// on this machine: these hold the state the project's scripts set and read (a renderer's own material,
// colours, texture offsets, enabled flags).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source)
        {
            color = source.color;
            foreach (var o in source.offsets) offsets[o.Key] = o.Value;
        }
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        /// <summary>The renderer's own material.</summary>
        public Material material => _material ??= new Material();
        internal override void CopyFrom(Component source)
        {
            var r = (Renderer)source;
            enabled = r.enabled;
            _material = new Material(r.material);
        }
    }

    public class MeshRenderer : Renderer { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    /// <summary>No sound device: a clip played is not heard.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Canvas : Behaviour
    {
        /// <summary>No layout to update: texts are read as they are set.</summary>
        public static void ForceUpdateCanvases() { }
    }
}
