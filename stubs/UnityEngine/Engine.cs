// Plain stand-in for Unity (UnityEngine): the engine's part that the game's scripts rely on. It
// calls their messages, loads the build's scenes, steps time and rigidbodies and sends trigger and
// collision messages. No rendering and no collision response. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const float fixedDeltaTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static int building;
        static float fixedTime;

        // Runs one frame: a pending scene load, Start, the fixed steps with physics, Invoke, Update.
        public static void Frame()
        {
            if (SceneManager.pending >= 0)
            {
                Load(SceneManager.pending);
            }
            Time.frameCount++;
            // Each frame adds a fixed timeScale / targetFrameRate, or 1/30 of a second when no
            // rate is set, whatever time has really passed. Unity advances time by the real
            // elapsed time.
            Time.time += Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            StartPending();
            while (fixedTime + fixedDeltaTime <= Time.time)
            {
                fixedTime += fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Live())
                {
                    Call(behaviour, "FixedUpdate");
                }
                Simulate();
            }
            foreach (var call in invokes.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToList())
            {
                invokes.Remove(call);
                if (!call.behaviour.destroyed)
                {
                    Send(call.behaviour, call.method);
                }
            }
            StartPending();
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "Update");
            }
            Input.EndFrame();
        }

        static void Load(int index)
        {
            SceneManager.pending = -1;
            foreach (GameObject o in objects.ToArray())
            {
                if (!o.destroyed && o.transform.parent == null)
                {
                    Destroy(o);
                }
            }
            invokes.Clear();
            overlaps.Clear();
            building++;
            SceneManager.scenes[index]();
            building--;
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy)
                {
                    WakeAll(o);
                }
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(IsLive).ToList();
        }

        // Awake, enabled, not destroyed, and on an object active in the hierarchy.
        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void StartPending()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in waiting)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        // Update and FixedUpdate go only to started behaviours still live when their turn comes.
        static void Call(MonoBehaviour behaviour, string message)
        {
            if (behaviour.started && IsLive(behaviour))
            {
                Send(behaviour, message);
            }
        }

        // Calls a message by name, private methods too, as Unity does.
        static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        static void SendToObject(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (building > 0 || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        static void WakeAll(GameObject o)
        {
            foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
            {
                Wake(behaviour);
            }
        }

        // An object entering or leaving the hierarchy's active part: Awake and OnEnable, or OnDisable.
        internal static void Activate(GameObject o, bool on)
        {
            if (on)
            {
                WakeAll(o);
            }
            else
            {
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList())
                {
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        /// <summary>
        /// Destruction takes effect at once here: the object compares equal to null, leaves the
        /// scene immediately and gets no OnDestroy. Unity defers destruction to the end of the
        /// frame and sends OnDestroy.
        /// </summary>
        internal static void Destroy(Object target)
        {
            if (target is GameObject o && !o.destroyed)
            {
                if (o.activeInHierarchy)
                {
                    Activate(o, false);
                }
                o.transform.Attach(null);
                Remove(o);
            }
            target.destroyed = true;
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.components.ForEach(c => c.destroyed = true);
            o.transform.children.ForEach(child => Remove(child.gameObject));
        }

        // Copies the object with its children and components; references inside the copy point at the copy.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            building++;
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.Attach(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            building--;
            if (copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and shares lists and other reference values with the original. Unity's
                // Instantiate copies only serialized fields.
                Component made = (Component)component.Copy();
                if (made is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copies[component] = made;
                copy.Attach(made);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.Attach(copy.transform);
            }
            return copy;
        }

        // One physics step: bodies move, then pairs that start or stop overlapping get their messages.
        static void Simulate()
        {
            List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody body in live.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                if (body.useGravity)
                {
                    body.velocity += new Vector3(0, -9.81f, 0) * fixedDeltaTime;
                }
                body.transform.position += body.velocity * fixedDeltaTime;
            }
            List<BoxCollider> boxes = live.Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null).ToList();
            bool[] hasBody = boxes.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((hasBody[i] || hasBody[j]) && Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Except(overlaps).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendToObject(a.gameObject, "OnTriggerEnter", b);
                    SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    // Unlike Unity, two kinematic bodies, or a kinematic body and a collider with
                    // no body, still get OnCollisionEnter here. Unity sends collision messages
                    // only when a non-kinematic body is involved.
                    SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                    SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            // Only trigger pairs get an exit message here; unlike Unity, no OnCollisionExit,
            // OnCollisionStay or OnTriggerStay is ever sent.
            foreach ((Collider a, Collider b) in overlaps.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger).ToList())
            {
                SendToObject(a.gameObject, "OnTriggerExit", b);
                SendToObject(b.gameObject, "OnTriggerExit", a);
            }
            overlaps = now;
        }

        /// <summary>
        /// Boxes are compared as axis-aligned boxes, ignoring the object's rotation, whereas
        /// Unity's box collider turns with its object.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 gap = a.transform.position + a.center - b.transform.position - b.center;
            Vector3 reach = (a.size + b.size) / 2;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }
    }

    public static class Time
    {
        // Scaled time in seconds; the engine advances it each frame.
        public static float time;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        Alpha1 = 49, Alpha2, Alpha3, Alpha4
    }

    // The host presses keys and the left mouse button (the touch); Down and Up hold for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool held, down, up;

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static void SetMouseButton(bool isDown)
        {
            down |= isDown && !held;
            up |= held && !isDown;
            held = isDown;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            down = up = false;
        }
    }
}
