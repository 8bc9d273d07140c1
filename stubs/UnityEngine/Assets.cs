// Stand-in for the Unity engine (UnityEngine): assets and media components hold names and values only (art is blank).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Text alignment.</summary>
    public enum TextAnchor
    {
        /// <summary>Top left.</summary>
        UpperLeft = 0,
        /// <summary>Top centre.</summary>
        UpperCenter = 1,
        /// <summary>Top right.</summary>
        UpperRight = 2,
        /// <summary>Middle left.</summary>
        MiddleLeft = 3,
        /// <summary>Centre.</summary>
        MiddleCenter = 4,
        /// <summary>Middle right.</summary>
        MiddleRight = 5,
        /// <summary>Bottom left.</summary>
        LowerLeft = 6,
        /// <summary>Bottom centre.</summary>
        LowerCenter = 7,
        /// <summary>Bottom right.</summary>
        LowerRight = 8
    }

    /// <summary>A blank texture with a size.</summary>
    public class Texture2D : Object
    {
        /// <summary>A blank texture of that size.</summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Width in pixels.</summary>
        public int width { get; }

        /// <summary>Height in pixels.</summary>
        public int height { get; }
    }

    /// <summary>A blank sprite: a name (scene builders create them with new Sprite { name = ... }).</summary>
    public class Sprite : Object
    {
        /// <summary>The texture it was cut from, if any.</summary>
        public Texture2D texture { get; private set; }

        /// <summary>The area of the texture.</summary>
        public Rect rect { get; private set; }

        /// <summary>A sprite showing that area of the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    /// <summary>A font: a name only.</summary>
    public class Font : Object
    {
    }

    /// <summary>A text file shipped with the game.</summary>
    public class TextAsset : Object
    {
        /// <summary>An empty text asset.</summary>
        public TextAsset() : this("")
        {
        }

        /// <summary>A text asset holding that text.</summary>
        public TextAsset(string text)
        {
            this.text = text;
        }

        /// <summary>The file's text.</summary>
        public string text { get; set; }
    }

    /// <summary>A sound: a name only.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Plays sounds: keeps the clip, volume and playing state.</summary>
    public class AudioSource : Behaviour
    {
        private bool paused;

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip { get; set; }

        /// <summary>Volume from 0 to 1.</summary>
        public float volume { get; set; } = 1f;

        /// <summary>Loops the clip (kept only: blank clips never end).</summary>
        public bool loop { get; set; }

        /// <summary>Playing (not stopped, not paused). Blank clips never end.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>Starts the clip.</summary>
        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        /// <summary>Stops.</summary>
        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        /// <summary>Pauses.</summary>
        public void Pause()
        {
            if (isPlaying)
            {
                paused = true;
                isPlaying = false;
            }
        }

        /// <summary>Resumes after Pause.</summary>
        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                isPlaying = true;
            }
        }

        /// <summary>Plays a clip once over the current one (nothing to hear here).</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    /// <summary>
    /// Keeps animation parameters. Where a clip would send an animation event, the scene builder registers it
    /// with AddEvent: after the trigger, the method is sent to the object's MonoBehaviours.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, KeyValuePair<string, float>>> events = new List<KeyValuePair<string, KeyValuePair<string, float>>>();

        /// <summary>Playback speed (kept only).</summary>
        public float speed { get; set; } = 1f;

        /// <summary>
        /// Stand-in for an animation event (not a Unity API): when SetTrigger(trigger) or Play(trigger) is
        /// called, methodName is sent delay simulated seconds later to every MonoBehaviour of this object,
        /// if the Animator is then enabled on an active object.
        /// </summary>
        public void AddEvent(string trigger, string methodName, float delay)
        {
            events.Add(new KeyValuePair<string, KeyValuePair<string, float>>(trigger, new KeyValuePair<string, float>(methodName, delay)));
        }

        private void Fire(string trigger)
        {
            foreach (KeyValuePair<string, KeyValuePair<string, float>> e in events)
            {
                if (e.Key != trigger)
                {
                    continue;
                }
                string method = e.Value.Key;
                EngineLoop.AddTimer(this, e.Value.Value, () =>
                {
                    if (this && isActiveAndEnabled)
                    {
                        gameObject.SendMessage(method);
                    }
                });
            }
        }

        /// <summary>Sets a trigger (and starts the events registered for it).</summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Fire(name);
        }

        /// <summary>Sets a bool parameter.</summary>
        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        /// <summary>A bool parameter (or a trigger's state).</summary>
        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is bool b && b;
        }

        /// <summary>Sets a float parameter.</summary>
        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        /// <summary>A float parameter.</summary>
        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object value) && value is float f ? f : 0f;
        }

        /// <summary>Plays a state (and starts the events registered under its name).</summary>
        public void Play(string stateName)
        {
            Fire(stateName);
        }
    }
}
