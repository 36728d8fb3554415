// Stand-in for the Unity engine (not Unity's code): the built-in components and assets the scripts
// use. Nothing is drawn or heard: a renderer only keeps its state, an audio source prints what it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        /// <summary>
        /// Being enabled and active is enough here, while Unity also needs a camera to be seeing
        /// the renderer.
        /// </summary>
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

        public void SetTexture(int nameID, Texture value)
        {
            textures[nameID] = value;
        }

        public Texture GetTexture(int nameID)
        {
            return textures.TryGetValue(nameID, out var t) ? t : null;
        }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float end = -1;

        public bool isPlaying
        {
            // Turns false after one clip length even when loop is set, unlike Unity.
            get { return Time.time < end; }
        }

        public void Play()
        {
            Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name));
            end = clip == null ? -1 : Time.time + clip.length;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only logs the name, where Unity would set the trigger parameter.
        /// </summary>
        public void SetTrigger(string name)
        {
            Debug.Log(gameObject.name + " animator: " + name);
        }
    }
}
