// Stand-in for Unity's Camera, SpriteRenderer, Material, Animator, AudioClip and AudioSource: nothing is drawn
// or heard; state is kept so the scripts and the host can read it. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's Camera has no such constants. Here the screen is fixed at 800 by 600 with 50
        /// pixels per world unit, which both conversions below use whatever the projection
        /// settings.
        /// </summary>
        public const float ScreenWidth = 800.0f;
        public const float ScreenHeight = 600.0f;
        public const float PixelsPerUnit = 50.0f;

        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - ScreenWidth / 2) / PixelsPerUnit, centre.y + (position.y - ScreenHeight / 2) / PixelsPerUnit, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) * PixelsPerUnit + ScreenWidth / 2, (position.y - centre.y) * PixelsPerUnit + ScreenHeight / 2, position.z - centre.z);
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public Material()
        {
        }

        public Material(Material source)
        {
            m_properties = new Dictionary<string, object>(source.m_properties);
        }

        public bool HasProperty(string propertyName)
        {
            return m_properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            m_properties[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            return m_properties.TryGetValue(propertyName, out object value) ? (Color)value : Color.white;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_properties[propertyName] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color = Color.white;
        public Material material = new Material();

        internal override void OnCopied()
        {
            material = new Material(material);
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, float> m_parameters = new Dictionary<string, float>();
        private Dictionary<string, string> m_events = new Dictionary<string, string>();

        public void SetBool(string name, bool value)
        {
            bool wasSet = GetBool(name);
            m_parameters[name] = value ? 1.0f : 0.0f;
            if (value && !wasSet && m_events.TryGetValue(name, out string method))
            {
                Engine.SendToObject(gameObject, method, null);
            }
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0.0f;
        }

        public void SetFloat(string name, float value)
        {
            m_parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return m_parameters.TryGetValue(name, out float value) ? value : 0.0f;
        }

        /// <summary>
        /// Unity's Animator has no AddEvent. In this stub, SetBool calls the named method on the
        /// object when that bool turns from false to true.
        /// </summary>
        public void AddEvent(string boolName, string methodName)
        {
            m_events[boolName] = methodName;
        }

        internal override void OnCopied()
        {
            m_parameters = new Dictionary<string, float>(m_parameters);
        }
    }

    public class AudioClip : Object
    {
        private float[] m_data;

        public int frequency { get; private set; }
        public int channels { get; private set; }
        public int samples { get; private set; }

        public float length
        {
            get { return (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, m_data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            System.Array.Copy(m_data, start, data, 0, System.Math.Max(0, System.Math.Min(data.Length, m_data.Length - start)));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            System.Array.Copy(data, 0, m_data, start, System.Math.Min(data.Length, m_data.Length - start));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        private bool m_loop;
        private bool m_playing;
        private float m_startTime;

        public bool loop
        {
            get { return m_loop; }
            set
            {
                if (m_loop && !value && m_playing)
                {
                    m_startTime += Mathf.Floor((Time.realtimeSinceStartup - m_startTime) / clip.length) * clip.length;
                }
                m_loop = value;
            }
        }

        public bool isPlaying
        {
            get { return m_playing && (m_loop || Time.realtimeSinceStartup - m_startTime < clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.realtimeSinceStartup;
            Engine.Sounds.Add(clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Sounds.Add(oneShot.name);
        }
    }
}
