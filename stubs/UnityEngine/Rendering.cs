// Stand-in for the Unity engine's renderers, camera, animator, sprites and audio clips. Nothing is
// drawn or played: they keep the values that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Blank placeholder art: a name and a size in world units at scale 1.</summary>
    public class Sprite : Object
    {
        public readonly Vector2 size;
        public Sprite(string name, float width = 1f, float height = 1f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    /// <summary>Blank placeholder sound: a name only.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's size times the object's scale, around its position.</summary>
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
    }
}
