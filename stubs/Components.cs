// Stand-in for Unity's plain components and services, not Unity itself: Animator, AudioSource,
// Renderer, Material and RenderSettings keep what they are told so the host can print it; nothing is
// drawn or heard. NavMeshAgent walks straight to its destination: there is no navigation mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public int timesPlayed { get; private set; }
        public void Play() { isPlaying = true; timesPlayed++; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float duration = 5;
    }

    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
        public static float ambientIntensity = 1;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class NavMeshAgent : Behaviour
    {
        public bool updateRotation = true;
        public int areaMask = -1;
        public float acceleration = 8;
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        public float remainingDistance
        {
            get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0; }
        }

        void Update()
        {
            if (!destination.HasValue) return;
            Vector3 way = destination.Value - transform.position;
            float step = Math.Min(speed * Time.deltaTime, way.magnitude);
            velocity = way.normalized * speed;
            if (updateRotation && way.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(way);
            transform.position += way.normalized * step;
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}
