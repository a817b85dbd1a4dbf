// Stand-in for the Unity engine: the built-in components. They keep the state that the scripts set, for the host to read;
// nothing is drawn or played, and a Rigidbody only moves by its velocity.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Texture : Object { }

    public class RenderTexture : Texture {
        public Material blitMaterial;
    }

    public static class Graphics {
        // Records on dst the material it was given.
        public static void Blit(Texture source, RenderTexture dest, Material mat) => dest.blitMaterial = mat;
    }

    public class Material : Object {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Camera : Behaviour {
        public RenderTexture targetTexture = new RenderTexture();

        public static Camera main => SceneManager.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current { get; private set; }

        // The camera looks straight down: a pixel is 1/40 of a unit on the ground, measured from the middle of the screen
        // (screen x along world x, screen y along world z), and the point lies depth units below the camera.
        public Vector3 ScreenToWorldPoint(Vector3 screen) {
            var c = transform.position;
            return new Vector3(c.x + (screen.x - Screen.width / 2f) / 40f, c.y - screen.z, c.z + (screen.y - Screen.height / 2f) / 40f);
        }

        // Each frame the camera's behaviours get OnRenderImage.
        internal void Render() {
            current = this;
            PlayerLoop.SendToAll(gameObject, "OnRenderImage", new RenderTexture(), targetTexture);
            current = null;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public enum ForceMode { Force, Impulse }

    // Mass 1, no gravity, no drag: forces change the velocity at the next fixed step, which then moves the body.
    public class Rigidbody : Component {
        public Vector3 velocity;
        Vector3 force, impulse;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) {
            if (mode == ForceMode.Impulse) impulse += force;
            else this.force += force;
        }

        internal void Step() {
            velocity += force * Time.deltaTime + impulse;
            force = impulse = Vector3.zero;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision {
        public readonly Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
    }

    public class AudioSource : Behaviour {
        public float volume = 1f, pitch = 1f;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour {
        public readonly List<string> triggers = new List<string>();
        public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class CanvasGroup : Behaviour {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class ParticleSystem : Component {
        public float time;
        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }
}
