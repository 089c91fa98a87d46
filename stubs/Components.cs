// Stand-in for the Unity engine's sprites, textures and components. Nothing is drawn, simulated
// or heard: each component keeps what is set on it, and a sound that plays prints its name.
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, width, height);
        }

        /// <summary>
        /// Row by row from the bottom left.
        /// </summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        public void Apply()
        {
            // There is no graphics card to upload to.
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// At 100 pixels a unit, as Sprite.Create makes it.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds { size = new Vector3(rect.width / 100, rect.height / 100, 0) }; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public bool enabled = true;
    }

    public enum RigidbodyConstraints2D { None }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        /// <summary>
        /// A force is taken as a push on a unit mass.
        /// </summary>
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Component
    {
        public float orthographicSize;

        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (AudioListener.volume > 0) Console.WriteLine(gameObject.name + ": ♪");
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
            // Nothing is drawn, so there is nothing to animate.
        }
    }

    public class TrailRenderer : Component { }
}
