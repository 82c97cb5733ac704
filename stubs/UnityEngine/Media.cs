// Stand-in for the Unity engine (UnityEngine): what the screen and the speakers show, kept as state the
// host can print (lights, sounds, texts, text bounds, lines), resources, the log and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>Sounds started since the host last read them.</summary>
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            // isPlaying stays true until Stop, whatever the clip's length; in Unity it turns false
            // once a non-looping clip ends.
            isPlaying = true;
            played.Add(clip != null ? clip.name : gameObject.name);
        }

        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public class Renderer : Component
    {
        /// <summary>The width of one character of a TextMesh.</summary>
        const float CharacterWidth = 0.01f;

        /// <summary>For a TextMesh: half the width of its widest line.</summary>
        public Bounds bounds
        {
            get
            {
                TextMesh mesh = GetComponent<TextMesh>();
                int widest = mesh == null ? 0 : mesh.text.Split('\n').Max(line => line.Length);
                return new Bounds { extents = new Vector3(widest * CharacterWidth / 2f, 0f, 0f) };
            }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The file of that name, any extension, under Resources/ beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Any type but TextAsset gives null here, unlike Unity, which loads any asset type.
            if (file == null || typeof(T) != typeof(TextAsset))
                return null;
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so no component is added; Unity adds the required component along
        /// with the script.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
