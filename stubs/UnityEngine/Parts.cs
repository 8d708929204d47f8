// Stand-in for the Unity engine: not Unity itself, a plain replacement written for these scripts.
// This file holds the values, sound, physics and UI parts; there is no sound device, physics or
// renderer here.
using System;
using System.Collections;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)(generator.Next(0x1000001) / (double)0x1000000);

        /// <summary>The maximum excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>A blank placeholder that has only a name.</summary>
    public class AudioClip : Object { }

    /// <summary>Writes a line naming the clip where a sound would play.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            PlayOneShot(clip, 1);
        }

        public void Pause() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound: {clip.name}");
    }

    /// <summary>Handed to OnCollisionEnter by the host; there is no physics simulation.</summary>
    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject other) => gameObject = other;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>An impulse on a mass of 1 adds the force to the velocity.</summary>
        public void AddForce(float x, float y, float z, ForceMode mode) =>
            velocity = new Vector3(velocity.x + x, velocity.y + y, velocity.z + z);
    }

    public class ParticleSystem : Component { }

    public class CanvasGroup : Component { }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;

        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        /// <summary>Moves this object's CanvasRenderer alpha to the given one over duration seconds of frames.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            StartCoroutine(Fade(GetComponent<CanvasRenderer>(), alpha, duration));

        IEnumerator Fade(CanvasRenderer renderer, float alpha, float duration)
        {
            float from = renderer.GetAlpha();
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                renderer.SetAlpha(from + (alpha - from) * t / duration);
                yield return null;
            }
            renderer.SetAlpha(alpha);
        }
    }
}
