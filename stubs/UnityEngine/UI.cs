// A stand-in for the Unity engine, not the engine itself: the UI, render and audio pieces that the
// game's scripts read and set. Nothing is drawn or heard; the host prints their state.
namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class Material : Object { }

    public sealed class Renderer : Component
    {
        public Material material;
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text = "";
    }

    public sealed class Image : Component
    {
        float fill = 1;

        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
        public Sprite sprite;
    }

    public sealed class Button : Component { }
}
