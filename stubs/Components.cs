// Stand-in for the engine's renderer, particles, audio and UI components. Output goes to the event
// log: sounds played or paused (clip name) and particles played (object name).
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Host.Log("particles played: " + gameObject.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            Host.Log("sound played: " + (clip ? clip.name : "(no clip)"));
        }

        public void Pause()
        {
            Host.Log("sound paused: " + (clip ? clip.name : "(no clip)"));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public Texture texture;
        public Color color = Color.white;
    }
}
