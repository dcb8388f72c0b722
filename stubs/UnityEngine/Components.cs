// Stands in for UnityEngine's built-in components: colliders, Rigidbody and Physics, Camera, Animator, particles, audio, Cloth, renderers, meshes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public LayerMask excludeLayers { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        static Rigidbody()
        {
            // Each fixed step only adds gravity and moves bodies by their velocity; unlike Unity,
            // there are no collisions, drag or rotation.
            Host.FixedStepped += () =>
            {
                float dt = Time.fixedDeltaTime;
                foreach (Rigidbody b in FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
                {
                    if (b.useGravity)
                    {
                        b.velocity += Physics.gravity * dt;
                    }
                    b.transform.position += b.velocity * dt;
                }
            };
        }

        public Vector3 velocity { get; set; }
        /// <summary>
        /// Fixed at 1 and read-only here, while Unity lets scripts set mass.
        /// </summary>
        public float mass { get; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// Changes velocity at once, whereas Unity applies the force during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static readonly HashSet<(Collider, Collider)> IgnoredCollisions = new HashSet<(Collider, Collider)>();
        public static readonly HashSet<(int, int)> IgnoredLayers = new HashSet<(int, int)>();

        static Physics()
        {
            Host.Resetting += () =>
            {
                gravity = new Vector3(0f, -9.81f, 0f);
                IgnoredCollisions.Clear();
                IgnoredLayers.Clear();
            };
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore)
            {
                IgnoredCollisions.Add((collider1, collider2));
            }
            else
            {
                IgnoredCollisions.Remove((collider1, collider2));
                IgnoredCollisions.Remove((collider2, collider1));
            }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                IgnoredLayers.Add(pair);
            }
            else
            {
                IgnoredLayers.Remove(pair);
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// Field of view and pixel size are fixed here, while Unity takes them from the camera
        /// settings and the screen.
        /// </summary>
        public float fieldOfView { get; } = 60f;
        public int pixelWidth => 1080;
        public int pixelHeight => 1920;

        float Focal => pixelHeight * 0.5f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(pixelWidth * 0.5f + Focal * l.x / l.z, pixelHeight * 0.5f + Focal * l.y / l.z, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var l = new Vector3((position.x - pixelWidth * 0.5f) * position.z / Focal, (position.y - pixelHeight * 0.5f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * l;
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public List<string> Triggers { get; } = new List<string>();

        /// <summary>
        /// Only records the name, while Unity sets the trigger parameter on the animator
        /// controller.
        /// </summary>
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Volume is fixed at 1 and PlayOneShot only records the clip, while Unity plays the sound.
        /// </summary>
        public float volume { get; } = 1f;
        public List<(AudioClip clip, float volume)> Played { get; } = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Played.Add((clip, volume * volumeScale)); }
    }

    public struct ClothSkinningCoefficient
    {
        public float maxDistance;
    }

    public class Cloth : Component
    {
        ClothSkinningCoefficient[] coefficientsValue = new ClothSkinningCoefficient[0];

        public float clothSolverFrequency { get; set; }

        public ClothSkinningCoefficient[] coefficients
        {
            get { return (ClothSkinningCoefficient[])coefficientsValue.Clone(); }
            set { coefficientsValue = (ClothSkinningCoefficient[])value.Clone(); }
        }
    }

    public class Renderer : Component
    {
        [NonSerialized]
        bool ownMaterial;
        Material shared;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; ownMaterial = false; }
        }

        public Material material
        {
            get
            {
                if (!ownMaterial && shared != null)
                {
                    shared = Instantiate(shared);
                    ownMaterial = true;
                }
                return shared;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Mesh : Object
    {
    }
}
