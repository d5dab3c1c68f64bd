// Stand-in for the Unity engine: canvas, sprites, animator, sound and 2D physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    /// <summary>
    /// A named placeholder: there is no art here.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Keeps its parameters; there are no animations to play.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters { get; } = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>
    /// Standing in for the speaker, Play writes the clip's name to standard output.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop() => isPlaying = false;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1f / mass);
    }

    public class Collider2D : Behaviour { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;
    }
}
