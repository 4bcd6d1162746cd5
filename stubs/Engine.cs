// Stand-in for the Unity engine's player loop: scene loads, Awake/Start/Update, coroutines,
// instantiate and destroy. Not a Unity API: the host (the example and the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Real seconds that one frame lasts.
        /// </summary>
        public const float FrameTime = 0.02f;
        const float Epsilon = 0.0001f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Doom> doomed = new List<Doom>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", sceneToLoad;
        internal static KeyCode? keyDown;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;

            public void Advance()
            {
                frame = Engine.frame;
                wait = 0f;
                bool more;
                try
                {
                    more = body.MoveNext();
                }
                catch (Exception e)
                {
                    Report(owner, "coroutine", e);
                    more = false;
                }
                if (!more)
                {
                    routines.Remove(this);
                }
                else if (body.Current is WaitForSeconds delay)
                {
                    // Only WaitForSeconds delays a routine here; any other yielded value resumes
                    // it the next frame, whereas Unity waits for a yielded Coroutine to finish.
                    wait = delay.seconds;
                }
            }
        }

        internal class Doom
        {
            public GameObject target;
            public float left;
        }

        public static IEnumerable<GameObject> Objects => objects;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>
        /// Starts afresh: every object goes, kept ones too, and the scene is loaded at once.
        /// </summary>
        public static void Boot(string scene)
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            routines.Clear();
            doomed.Clear();
            sceneToLoad = null;
            keyDown = null;
            Time.timeScale = 1f;
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            Load(scene);
        }

        /// <summary>
        /// The key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keyDown = key;
        }

        public static void Wait(float seconds)
        {
            for (float passed = 0f; passed < seconds - Epsilon; passed += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// Takes the object and its children out of the scene, to serve as a template.
        /// </summary>
        public static GameObject Prefab(GameObject template)
        {
            HashSet<GameObject> hierarchy = Hierarchy(template).ToHashSet();
            objects.RemoveAll(hierarchy.Contains);
            return template;
        }

        /// <summary>
        /// A frame here runs Start, Update, coroutines, timed destroys and then any requested scene
        /// load, and always lasts 0.02 s times timeScale; Unity's frames vary in length and also
        /// run FixedUpdate, LateUpdate and physics, which this stub never does.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && !s.destroyed))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in scripts.Where(s => !s.destroyed))
            {
                Call(script, "Update", null);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && (routine.wait -= Time.deltaTime) <= Epsilon)
                {
                    routine.Advance();
                }
            }
            keyDown = null;
            foreach (Doom doom in doomed.ToList())
            {
                if ((doom.left -= Time.deltaTime) <= Epsilon)
                {
                    doomed.Remove(doom);
                    Kill(doom.target);
                }
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject o in objects.Where(o => !o.persistent).ToList())
                {
                    Kill(o);
                }
                Load(scene);
            }
        }

        static void Load(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Console.WriteLine("no scene named " + scene);
                return;
            }
            activeScene = scene;
            int before = objects.Count;
            build();
            Wake(objects.Skip(before).ToList());
            Console.WriteLine("scene " + scene + " loaded");
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Hierarchy(c.gameObject)));
        }

        internal static void Wake(IEnumerable<GameObject> list)
        {
            foreach (MonoBehaviour script in list.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
        }

        static void Kill(GameObject target)
        {
            if (target.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().Where(s => s.awoken))
            {
                Call(script, "OnDestroy", null);
            }
            target.destroyed = true;
            target.components.ForEach(c => c.destroyed = true);
            target.transform.children.ToList().ForEach(c => Kill(c.gameObject));
            target.transform.parent = null;
            objects.Remove(target);
        }

        /// <summary>
        /// Deep copy of a template: the root is named "(Clone)", references inside the copy point at
        /// the copy, and its scripts wake.
        /// </summary>
        internal static GameObject Clone(GameObject source, Action<Transform> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Copy(source, map);
            root.name = source.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object reference && map.TryGetValue(reference, out Object copied))
                        {
                            field.SetValue(component, copied);
                        }
                        else if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
                        {
                            Object[] copiedArray = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                copiedArray[i] = array[i] is not null && map.TryGetValue(array[i], out Object e) ? e : array[i];
                            }
                            field.SetValue(component, copiedArray);
                        }
                    }
                }
            }
            place?.Invoke(root.transform);
            Wake(Hierarchy(root));
            return root;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.awoken = script.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal static void Call(MonoBehaviour script, string methodName, object value)
        {
            if (!methods.TryGetValue((script.GetType(), methodName), out MethodInfo method))
            {
                method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(script.GetType(), methodName)] = method;
            }
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            // A string value is converted to the parameter's type here; Unity does not convert a
            // message argument.
            object[] arguments = parameters.Length == 0 ? null
                : new[] { value is string text && parameters[0].ParameterType != typeof(string) ? Convert.ChangeType(text, parameters[0].ParameterType) : value };
            try
            {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                Report(script, methodName, e);
            }
        }

        /// <summary>
        /// As in the engine, a script's exception is logged and play goes on.
        /// </summary>
        static void Report(MonoBehaviour script, string where, Exception e)
        {
            Console.WriteLine(script.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message);
        }
    }
}
