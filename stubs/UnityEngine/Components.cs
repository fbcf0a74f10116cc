// Stand-in for the Unity engine, written from how the scripts in src/ use it: the components that the
// scenes carry. Physics and collisions run in Engine.Frame; audio only prints a line.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        /// <summary>Maps the orthographic view onto the screen, origin bottom left.</summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            float height = 2 * orthographicSize;
            return new Vector3((point.x - eye.x) / (height * aspect) * Screen.width + Screen.width / 2f,
                (point.y - eye.y) / height * Screen.height + Screen.height / 2f, point.z - eye.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioSource : Component
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[music] play");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[music] stop");
        }
    }
}
