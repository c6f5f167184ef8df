// A plain stand-in of the Unity engine: sound, art, lights, effects, animation and gizmos. Nothing
// is heard or drawn; each part keeps what it was asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed { get; private set; }
        /// <summary>
        /// Unlike Unity, which plays the clip, this stub plays nothing and ignores volumeScale. It
        /// only records the clip as lastPlayed.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastPlayed = clip;
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Clone()
        {
            var r = (MeshRenderer)base.Clone();
            r.material = new Material { mainTexture = material.mainTexture };
            return r;
        }
    }

    public class Light : Behaviour
    {
        public float range = 10f, intensity = 1f, spotAngle = 30f;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;

        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.values = new Dictionary<string, bool>(values);
            return a;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// This stub draws nothing, unlike Unity, which draws the sphere in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
