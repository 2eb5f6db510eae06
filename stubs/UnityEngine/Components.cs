// Stand-in for the Unity engine: sprites, audio, particles, camera, colliders, bodies and joints.
// They hold the values the scripts set and read; nothing is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Value holders for Unity's sprite, audio, particle, camera and 2D physics types; a
    /// Rigidbody2D's angularVelocity changes only when some code assigns it.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        /// <summary>
        /// Play does nothing in this stub, while Unity's AudioSource.Play starts the assigned clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleEmitter : Component
    {
        public float minEmission;
        public float maxEmission;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first camera of the active objects.
        /// </summary>
        public static Camera main
        {
            // Unlike Unity, which returns the first enabled camera tagged MainCamera, this stub
            // ignores tags.
            get
            {
                foreach (GameObject root in GameObject.roots)
                {
                    Camera c = root.GetComponentInChildren<Camera>();
                    if (c)
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public class MeshCollider : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
        private List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };

        public int pathCount
        {
            get { return paths.Count; }
            set
            {
                List<Vector2[]> resized = new List<Vector2[]>();
                for (int i = 0; i < value; i++)
                {
                    resized.Add(i < paths.Count ? paths[i] : new Vector2[0]);
                }
                paths = resized;
            }
        }

        public void SetPath(int index, Vector2[] points)
        {
            paths[index] = points;
        }

        public Vector2[] GetPath(int index)
        {
            return paths[index];
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 centerOfMass;
        public float angularVelocity;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction;
        public float bounciness;

        public PhysicsMaterial2D()
        {
        }

        public PhysicsMaterial2D(string name)
        {
            this.name = name;
        }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointSuspension2D
    {
        public float dampingRatio;
    }

    public class WheelJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public JointMotor2D motor;
        public JointSuspension2D suspension;
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
    }

    public class Collision2D
    {
    }
}
