// A stand-in for the Unity engine, written for this game's scripts: the components they use. It renders nothing and plays no sound.
using System.Linq;

namespace UnityEngine
{
    // An orthographic camera: screen pixels to world units from its position, orthographic size and pixel size.
    public class Camera : Behaviour
    {
        public int pixelWidth, pixelHeight;
        public float orthographicSize;
        /// <summary>
        /// Any live camera counts, the first found; Unity takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Host.live.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - pixelWidth / 2f) * unit, p.y + (screen.y - pixelHeight / 2f) * unit, p.z + screen.z);
        }
    }

    // A named blank placeholder: there is no art.
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        /// <summary>
        /// The center stays zero, unlike Unity's world-space bounds.
        /// </summary>
        public Bounds bounds => new Bounds { extents = new Vector3(size.x * System.Math.Abs(transform.localScale.x) / 2, size.y * System.Math.Abs(transform.localScale.y) / 2, 0) };
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    // No audio device: a sound that starts is made known to the host through Host.Sounds.
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Sounds.Add(gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        Color color;
        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { get => system.color; set => system.color = value; }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;
    }
}
