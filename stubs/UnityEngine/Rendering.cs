// Stand-in for the Unity engine: rendering, animation, particles and sound keep their state and
// nothing is drawn or heard; a sound that starts or stops prints one line naming it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    // Editor drawing; each line and sphere is kept in Engine.drawn.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Engine.drawn.Add("line " + from + " " + to);
        public static void DrawWireSphere(Vector3 center, float radius) => Engine.drawn.Add("sphere " + center + " " + radius);
    }

    // Clips play for the length the scene gives them; a clip of length 0 loops until stopped.
    public class Animation : Behaviour
    {
        internal readonly Dictionary<string, float> clips = new Dictionary<string, float>();
        internal readonly Dictionary<string, double> playing = new Dictionary<string, double>();

        public bool Play() => clips.Count > 0 && Play(clips.Keys.First());

        // Stops the other clips, as Unity's default play mode does.
        public bool Play(string animation)
        {
            if (!clips.TryGetValue(animation, out float length))
                return false;
            playing.Clear();
            playing[animation] = length > 0 ? Engine.time + length : double.MaxValue;
            return true;
        }

        public void Stop() => playing.Clear();
        public void Stop(string name) => playing.Remove(name);
        public bool IsPlaying(string name) => playing.TryGetValue(name, out double end) && Engine.time < end;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    // Alive while playing and within its duration; a looping system until stopped.
    public class ParticleSystem : Component
    {
        internal float duration = 5f;
        internal bool loop = true, playOnAwake = true, playing;
        double started;

        public bool enableEmission { get; set; } = true;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                p.playing = true;
                p.started = Engine.time;
            }
        }

        public void Stop() => playing = false;

        public bool IsAlive(bool withChildren) =>
            (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(p => p.Alive);

        internal bool Alive => playing && (loop || Engine.time < started + duration);
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        bool playing;

        public bool isPlaying => playing;

        // A clip that does not loop is over as soon as it has played.
        public void Play()
        {
            Console.WriteLine("Sound started: " + name);
            playing = loop;
        }

        public void Stop()
        {
            if (playing)
                Console.WriteLine("Sound stopped: " + name);
            playing = false;
        }
    }
}
