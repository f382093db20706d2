// Stand-in for Unity's built-in components: sphere colliders and plain physics, navigation,
// animation, audio, renderers and UI, each keeping only the state that the scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // Each frame moves the rigidbodies, then sends the trigger or collision messages of the pairs
    // of spheres that begin, go on or stop overlapping.
    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        internal static void Step()
        {
            foreach (Rigidbody body in GameObject.Active<Rigidbody>())
                if (!body.isKinematic)
                    body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            foreach (AI.NavMeshAgent agent in GameObject.Active<AI.NavMeshAgent>())
                if (agent.enabled)
                    agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * Time.deltaTime);

            SphereCollider[] spheres = GameObject.Active<SphereCollider>().Where(s => s.enabled).ToArray();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Length; i++)
                for (int j = i + 1; j < spheres.Length; j++)
                    if (Vector3.Distance(spheres[i].transform.position, spheres[j].transform.position) <= spheres[i].radius + spheres[j].radius)
                        now.Add((spheres[i], spheres[j]));
            foreach (var pair in now)
                Notify(pair.Item1, pair.Item2, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts)
                if (!now.Contains(pair))
                    Notify(pair.Item1, pair.Item2, "Exit");
            contacts = now;
        }

        static void Notify(SphereCollider a, SphereCollider b, string phase)
        {
            // Triggers get messages here even when neither object has a Rigidbody, unlike Unity,
            // which needs a Rigidbody on at least one of them.
            if (a.isTrigger || b.isTrigger)
            {
                Host.Send(a.gameObject, "OnTrigger" + phase, b);
                Host.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else if (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())
            {
                Host.Send(a.gameObject, "OnCollision" + phase, new Collision { gameObject = b.gameObject });
                Host.Send(b.gameObject, "OnCollision" + phase, new Collision { gameObject = a.gameObject });
            }
        }

        // The nearest enabled sphere that the ray meets within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            Vector3 unit = direction * (1 / Vector3.Distance(direction, Vector3.zero));
            foreach (SphereCollider s in GameObject.Active<SphereCollider>().Where(s => s.enabled))
            {
                Vector3 toCentre = s.transform.position - origin;
                float along = toCentre.x * unit.x + toCentre.y * unit.y + toCentre.z * unit.z;
                float miss = Vector3.Distance(origin + unit * along, s.transform.position);
                if (miss > s.radius)
                    continue;
                float enter = along - (float)System.Math.Sqrt(s.radius * s.radius - miss * miss);
                if (enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = s;
                }
            }
            return hitInfo.collider != null;
        }
    }

    // The clip last faded to is the one playing.
    public class Animation : Behaviour
    {
        string playing;

        public void CrossFade(string animation, float fadeLength) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class AudioClip : Object { }

    // Plays until stopped; a disabled source plays nothing.
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get { return enabled && playing; } }
        public void Play() { if (enabled) playing = true; }
        public void Stop() { playing = false; }
    }

    public class Renderer : Behaviour { }

    public class Camera : Behaviour { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

// RatingManager only imports this namespace; a namespace is seen from another assembly through
// a type in it, so it holds one internal, empty one.
namespace UnityEngine.Advertisements
{
    internal class Advertisement { }
}
