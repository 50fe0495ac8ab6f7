// Plain stand-in for the Unity engine: its player loop, scenes and assets, which the start drives; not a Unity type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly this much time, unlike Unity's varying frame time, so a
        /// 0.3-second WaitForSeconds resumes fifteen frames after it starts.
        /// </summary>
        public const float DeltaTime = 0.02f;

        /// <summary>
        /// The layer names of the project settings, indexed by layer.
        /// </summary>
        public static string[] Layers = new string[32];

        /// <summary>
        /// What each scene holds: SceneManager.LoadScene runs the builder of that name.
        /// </summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string SceneName { get; private set; }

        internal static List<Component> Components = new List<Component>();
        internal static List<GameObject> Doomed = new List<GameObject>();
        internal static List<Coroutine> Routines = new List<Coroutine>();
        internal static string PendingScene;
        internal static int FrameCount;

        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        private static List<Collider2D> _hovered = new List<Collider2D>();
        private static int _hold;
        private static bool _refreshing;
        private static bool _again;

        internal static double Time => FrameCount * (double)DeltaTime;

        /// <summary>
        /// An asset GameObject: it belongs to no scene and is only copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { Asset = true };

        /// <summary>
        /// Sets a component's field by name, as a scene file does before Awake.
        /// </summary>
        public static void Set(object target, string field, object value) =>
            Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);

        /// <summary>
        /// Runs one frame: Start, FixedUpdate, physics, the mouse, Update, coroutines, the end of the
        /// frame, then destroys and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            FrameCount++;
            Each(b => !b.Started, b =>
            {
                b.Started = true;
                b.Call("Start");
            });
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
            // times per frame.
            Each(b => b.Started, b => b.Call("FixedUpdate"));
            Physics2D.Simulate();
            Hover();
            Each(b => b.Started, b => b.Call("Update"));
            foreach (Coroutine coroutine in Routines.ToList())
            {
                bool due = coroutine.Wait is WaitForSeconds wait ? Time >= coroutine.Since + wait.Seconds - 1e-6
                    : coroutine.Wait == null && coroutine.Frame < FrameCount;
                if (due && Routines.Contains(coroutine))
                {
                    Step(coroutine);
                }
            }
            var ended = new List<Coroutine>();
            Coroutine next;
            while ((next = Routines.Find(c => c.Wait is WaitForEndOfFrame && !ended.Contains(c))) != null)
            {
                ended.Add(next);
                Step(next);
            }
            DestroyDoomed();
            if (PendingScene != null)
            {
                Doomed.AddRange(Components.OfType<Transform>()
                    .Where(t => t.parent is null && !t.gameObject.Kept && !t.gameObject.Asset)
                    .Select(t => t.gameObject));
                DestroyDoomed();
                SceneName = PendingScene;
                PendingScene = null;
                _hold++;
                Scenes[SceneName]();
                _hold--;
                Refresh();
            }
        }

        internal static List<Collider2D> Colliders() =>
            Components.OfType<Collider2D>().Where(c => c.gameObject.activeInHierarchy).ToList();

        internal static void Log(Exception e) => Console.WriteLine(e);

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable, in creation order, wherever the active state has
        /// changed; held while a scene is built or an object copied.
        /// </summary>
        internal static void Refresh()
        {
            if (_hold > 0 || _refreshing)
            {
                _again = true;
                return;
            }
            _refreshing = true;
            do
            {
                _again = false;
                for (int i = 0; i < Components.Count; i++)
                {
                    (Components[i] as MonoBehaviour)?.Sync();
                }
            }
            while (_again && _hold == 0);
            _refreshing = false;
        }

        internal static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Log(e);
                more = false;
            }
            Routines.Remove(coroutine);
            if (more)
            {
                coroutine.Wait = coroutine.Routine.Current;
                coroutine.Frame = FrameCount;
                coroutine.Since = Time;
                Routines.Add(coroutine);
            }
        }

        /// <summary>
        /// Copies the tree with its components' public and serialized fields, pointing references
        /// into the tree at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            _hold++;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original.transform, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                // Lists and arrays end up shared with the original rather than copied, and public
                // NonSerialized fields are copied too, unlike Unity's Instantiate, which gives the
                // copy its own serialized lists and leaves non-serialized fields at their initial
                // values.
                foreach (FieldInfo field in Fields(pair.Key.GetType()).Where(f =>
                    (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object obj && copies.TryGetValue(obj, out Object mapped) ? mapped : value);
                }
            }
            copy.transform.SetParent(parent);
            _hold--;
            Refresh();
            return copy;
        }

        private static GameObject Clone(Transform original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { layer = original.gameObject.layer };
            copy.SetActive(original.gameObject.activeSelf);
            copies[original.gameObject] = copy;
            foreach (Component component in original.gameObject.Components)
            {
                copies[component] = component is Transform ? copy.transform
                    : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original)
            {
                Clone(child, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(Component) && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }

        private static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> action)
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i] is MonoBehaviour behaviour && behaviour.Enabled && when(behaviour))
                {
                    action(behaviour);
                }
            }
        }

        /// <summary>
        /// Sends OnDisable to what is destroyed, then lets it read as null.
        /// </summary>
        private static void DestroyDoomed()
        {
            while (Doomed.Count > 0)
            {
                List<GameObject> dead = Doomed.SelectMany(o => o.transform.Tree()).Select(t => t.gameObject).ToList();
                Doomed.Clear();
                dead.ForEach(o => o.Dying = true);
                Refresh();
                foreach (GameObject obj in dead)
                {
                    obj.Destroyed = true;
                    obj.Components.ForEach(c => c.Destroyed = true);
                    obj.transform.parent?.Children.Remove(obj.transform);
                }
                Components.RemoveAll(c => c.Destroyed);
            }
        }

        /// <summary>
        /// Sends OnMouseExit and OnMouseEnter as the mouse leaves or comes over colliders.
        /// </summary>
        private static void Hover()
        {
            Camera camera = Camera.main;
            var now = new List<Collider2D>();
            if (camera)
            {
                Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
                now.AddRange(Colliders().Where(c => c.bounds.Contains(point)));
            }
            foreach (Collider2D left in _hovered.Except(now).Where(c => c))
            {
                left.gameObject.SendMessage("OnMouseExit");
            }
            foreach (Collider2D entered in now.Except(_hovered))
            {
                entered.gameObject.SendMessage("OnMouseEnter");
            }
            _hovered = now;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D and OnTriggerExit2D to both sides as colliders start or stop
        /// overlapping a trigger.
        /// </summary>
        internal static void Touch()
        {
            List<Collider2D> all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Trigger pairs are reported without any Rigidbody2D, unlike Unity, which
                    // needs one on at least one side.
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
                        && all[i].bounds.Intersects(all[j].bounds))
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in _touching.Except(now).Where(p => p.Item1 && p.Item2))
            {
                a.gameObject.SendMessage("OnTriggerExit2D", b);
                b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(_touching))
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            _touching = now;
        }
    }
}
