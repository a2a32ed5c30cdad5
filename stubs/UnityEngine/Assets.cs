// Stand-in for the Unity engine: textures, sprites, sound and the grid, as state only.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int _width, int _height) { width = _width; height = _height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit)
        {
            return new Sprite { texture = _texture, rect = _rect };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Grid : Component
    {
        public Vector3 cellSize;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1.0f;
        /// <summary>
        /// In this stub it stays true until Stop, unlike Unity, where it turns false when the clip
        /// ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        // a one-shot leaves the source's own clip alone
        public void PlayOneShot(AudioClip _clip) { }
    }
}
