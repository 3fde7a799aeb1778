// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI): their values are kept,
// nothing is drawn, animated or simulated. Collider2D is a circle of the given radius for the
// trigger test in Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Color32 startColor;
        }

        List<Particle> particles = new List<Particle>();
        public bool isPlaying;

        public int particleCount
        {
            get { return particles.Count; }
            set { particles = new List<Particle>(new Particle[value]); } // the host's: particles alive now
        }

        public int GetParticles(Particle[] into)
        {
            int count = System.Math.Min(into.Length, particles.Count);
            particles.CopyTo(0, into, 0, count);
            return count;
        }

        public void SetParticles(Particle[] from, int size) { particles = new List<Particle>(from[..size]); }
        public void Play() { isPlaying = true; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string playing;
        /// <summary>
        /// Only records the state name; unlike Unity, no clip plays and no animation time passes.
        /// </summary>
        public void Play(string stateName) { playing = stateName; }
    }

    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints2D { None }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public Vector2 force;
        /// <summary>
        /// Keeps only the last force and moves nothing; Unity adds each force to the body's
        /// velocity over its physics steps.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { this.force = force; }
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
    }
}
