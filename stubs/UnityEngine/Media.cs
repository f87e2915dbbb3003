// Stands in for the Unity engine: rendering, camera, colliders, animation and sound, as plain data holders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material sharedMaterial;

        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }

        public bool enabled { get; set; } = true;

        /// <summary>
        /// Only the enabled flag and the object's own active flag decide this, whereas Unity
        /// reports whether any camera renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeSelf; } }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Shader properties by name; color is "_Color", mainTexture "_MainTex".</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Color color
        {
            get
            {
                object c;
                return properties.TryGetValue("_Color", out c) ? (Color)c : Color.white;
            }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get
            {
                object t;
                return properties.TryGetValue("_MainTex", out t) ? (Texture)t : null;
            }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }

        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }

        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }

        public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
    }

    public class Texture : Object
    {
        public int width { get; }

        public int height { get; }
    }

    public class Texture2D : Texture { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; } = 5;

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position + position, transform.forward); }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public enum AnimationPlayMode { Once, Queue }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        /// <summary>
        /// This only reports whether a clip has that name and plays nothing, unlike Unity.
        /// </summary>
        public bool Play(string animation, AnimationPlayMode mode) { return clips.ContainsKey(animation); }

        public void Stop() { }

        public AnimationClip GetClip(string name)
        {
            AnimationClip clip;
            return clips.TryGetValue(name, out clip) ? clip : null;
        }

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
    }

    public class AudioClip : Object
    {
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        /// <summary>
        /// Plays nothing here, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
