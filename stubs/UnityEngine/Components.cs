// Stand-in of Unity's audio, particle, collider, sprite and UI components: not Unity, only what the scripts
// call, plus what the example shows (the clips a source played, whether particles play).
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The names of the clips played, in order, each followed by a space.</summary>
        public string played = "";

        public void Play() => PlayOneShot(clip, 1);

        /// <summary>Plays only while enabled and active.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled && gameObject.activeInHierarchy) played += clip.name + " ";
        }
    }

    public class ParticleSystem : Component
    {
        public MainModule main;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public struct MainModule
        {
            public float duration;
        }
    }

    public class BoxCollider : Behaviour { }

    public class BoxCollider2D : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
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

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
