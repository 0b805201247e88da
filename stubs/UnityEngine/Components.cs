// Stand-in for Unity's Renderer, Material, Texture, Collider, BoxCollider and AudioSource: they keep
// what the scripts set, so it can be read back; colliders overlap as plain world boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public int renderQueue = 2000;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var p in source.scales) scales[p.Key] = p.Value;
            foreach (var p in source.offsets) offsets[p.Key] = p.Value;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return scales.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(1f, 1f); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0f, 0f); }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        Material mInstance;

        public Material sharedMaterial = new Material();

        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (mInstance == null) { mInstance = new Material(sharedMaterial); sharedMaterial = mInstance; }
                return mInstance;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 Half { get { return Vector3.zero; } }
        internal virtual Vector3 Center { get { return transform.position; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center, a = Half, b = other.Half;
            return System.Math.Abs(d.x) <= a.x + b.x && System.Math.Abs(d.y) <= a.y + b.y && System.Math.Abs(d.z) <= a.z + b.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }
        /// <summary>
        /// Axis-aligned: the transform's rotation is ignored, unlike Unity, whose box collider
        /// turns with its object.
        /// </summary>
        internal override Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
                return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        /// <summary>
        /// isPlaying stays true once set, with or without a clip, unlike Unity, where it turns
        /// false when the clip ends and stays false when there is no clip to play.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            playCount++;
        }
    }
}
