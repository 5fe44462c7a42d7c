// A plain stand-in for the Unity engine's camera, media and UI text. Nothing is drawn or played here:
// these keep the state that the scripts set, so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The screen is a fixed 1600 x 900 pixels.
        const float width = 1600, height = 900;

        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // For an orthographic view: z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / height;
            var at = transform.position;
            return new Vector3(at.x + (position.x - width / 2) * unit, at.y + (position.y - height / 2) * unit, at.z + position.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class MovieTexture : Object
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetTrigger(string name)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public int numPositions;
        public float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
