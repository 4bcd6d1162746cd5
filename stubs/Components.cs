// Stand-ins for Unity's components and assets: they keep what the scripts set and play, with no
// physics simulation, rendering or audio behind them.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    public enum RigidbodyConstraints { None, FreezeRotation }

    /// <summary>
    /// Keeps its velocity (mass 1) and is asleep while that velocity is zero.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + (mode == ForceMode.Impulse ? force : force * Engine.FrameTime);
        }

        public bool IsSleeping()
        {
            return velocity.x == 0f && velocity.y == 0f && velocity.z == 0f;
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }

        public void StopPlayback()
        {
        }
    }

    /// <summary>
    /// Counts how often it played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int timesPlayed;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            timesPlayed++;
        }
    }

    /// <summary>
    /// Maps screen and world linearly: 100 pixels a unit, the world origin at the middle of a
    /// 720 by 1280 screen, depth unchanged.
    /// </summary>
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        public static Camera main => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag("MainCamera"))?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * 100f + 360f, position.y * 100f + 640f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - 360f) / 100f, (position.y - 640f) / 100f, position.z);
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }
}
