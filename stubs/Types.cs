// Stand-in for Unity's value types and components: vectors, colour, bounds, the camera, box colliders,
// audio, sprites and UI text. Sounds are printed by name; nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Volume and pitch are ignored and the clip's name is printed even at zero volume, whereas
    /// Unity plays the clip through this source with its volume and pitch.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
    }

    /// <summary>
    /// An orthographic camera on a fixed portrait screen of 1080 x 1920 pixels.
    /// </summary>
    public class Camera : Component
    {
        public const int screenWidth = 1080, screenHeight = 1920;
        public float orthographicSize = 5;
        public int pixelWidth => screenWidth;
        public float aspect => (float)screenWidth / screenHeight;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            float pixelsPerUnit = screenHeight / (2 * orthographicSize);
            Vector3 view = transform.position;
            return new Vector3((point.x - view.x) * pixelsPerUnit + screenWidth / 2f, (point.y - view.y) * pixelsPerUnit + screenHeight / 2f, point.z - view.z);
        }
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds { center = transform.position, extents = new Vector3(size.x / 2, size.y / 2) };

        // Boxes whose edges only touch are not in contact.
        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            return Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        /// <summary>
        /// Unlike Unity, Play here does not sound through this source; it goes through
        /// PlayClipAtPoint, which only prints the name.
        /// </summary>
        public void Play() => PlayClipAtPoint(clip, transform.position);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound {clip?.name}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public string text = "";
    }
}
