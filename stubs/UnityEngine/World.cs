// Stand-in for the Unity engine: the player loop. Life cycle calls, the frame, deferred destroys,
// scene loads, trigger overlaps and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
        internal static string pendingScene;
        internal static string activeScene = "";

        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static bool IsUi(Type t) =>
            t.Namespace == "UnityEngine.UI" || t == typeof(Canvas) || t == typeof(CanvasGroup);

        internal static void MakeRect(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform
            {
                gameObjectRef = go, parentRef = old.parentRef,
                localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale
            };
            rt.children.AddRange(old.children);
            foreach (var c in old.children) c.parentRef = rt;
            if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rt;
            go.components[0] = rt;
            old.destroyed = true;
        }

        static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
                m = k.GetMethod(name, Inst | BindingFlags.DeclaredOnly);
            return methods[(t, name)] = m;
        }

        internal static MethodInfo FindMethod(Type t, string name, object value)
        {
            var m = Method(t, name);
            if (m == null) return null;
            var ps = m.GetParameters();
            if (ps.Length == 0 || ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                return m;
            return null;
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            // Besides logging the exception, as Unity does for one thrown from a script message,
            // this stub keeps it in Host.Errors, which the tests assert empty.
            Host.Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name);
            if (m != null && m.GetParameters().Length == args.Length) Invoke(mb, m, args.Length == 0 ? null : args);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake (once) and OnEnable for each behaviour that has just become active.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.Walk().ToArray())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var t in go.transform.Walk().ToArray())
            {
                if (!t.gameObject.activeSelf) continue;
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken && b.enabledFlag) Call(b, "OnDisable");
            }
        }

        internal static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(r => r.transform.Walk()).Select(t => t.gameObject);

        static IEnumerable<MonoBehaviour> Running() =>
            All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        // ---------------------------------------------------------------- the frame

        internal static void Frame()
        {
            Time.time += Host.FrameTime;
            Time.frameCount++;
            Triggers();
            foreach (var mb in Running())
                if (!mb.started && mb.awoken && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (var mb in Running())
                if (mb.started && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update");
            try { Host.RaiseTick(); } catch (Exception e) { Report(e); }
            Input.tapped = false;
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            foreach (var d in delayedDestroy.Where(d => d.Key <= Time.time + 1e-4f).ToList())
            {
                delayedDestroy.Remove(d);
                Object.Destroy(d.Value);
            }
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (var r in roots.ToArray()) if (!r.keptOnLoad) DestroyNow(r);
                activeScene = name;
                SceneManager.RaiseLoaded(name);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var t in go.transform.Walk().Reverse().ToArray())
                {
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                }
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored in this stub; Unity refuses it too,
                // but logs an error that the Transform component cannot be destroyed.
                if (c is Transform) return;
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>OnTriggerStay to both sides of every overlapping pair where one collider is a trigger.</summary>
        static void Triggers()
        {
            // This stub checks only BoxCollider triggers and sends only OnTriggerStay, with no
            // Rigidbody needed on either side. Unity also sends OnTriggerEnter and OnTriggerExit,
            // and reports trigger contact only when one of the two colliders has a Rigidbody.
            var cols = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>())
                            .Where(c => c.enabled && !c.destroyed).ToArray();
            var boxes = cols.Select(c => c.WorldBox()).ToArray();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (cols[i].gameObject == cols[j].gameObject || !Overlap(boxes[i], boxes[j])) continue;
                    Send(cols[i], cols[j]);
                    Send(cols[j], cols[i]);
                }
        }

        static void Send(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                var m = FindMethod(b.GetType(), "OnTriggerStay", other);
                if (m != null && !b.destroyed) Invoke(b, m, new object[] { other });
            }
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        // ---------------------------------------------------------------- Instantiate

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            CopyFields(original.transform, copy.transform, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            roots.Remove(go);
            roots.Add(go);
            map[src] = go;
            if (src.transform is RectTransform) MakeRect(go);
            map[src.transform] = go.transform;
            var t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectRef = go;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                roots.Remove(cc);
                cc.transform.parentRef = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>Serialized fields only for game scripts (public or [SerializeField]); every field for
        /// the engine's own components. References into the copied hierarchy point at the copies.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(World).Assembly;
            for (var t = src.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
                {
                    // This stub skips UnityEvent fields, so a copy keeps the fresh event its
                    // constructor made and has none of the original's listeners. Unity's
                    // Instantiate carries over persistent listeners set in the inspector.
                    if (f.IsInitOnly || f.IsLiteral || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (t == typeof(Transform) && (f.Name == "parentRef" || f.Name == "children")) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (!engine && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(CopyValue(e, map));
                return n;
            }
            // Any other reference, such as an instance of a [Serializable] class, is returned as
            // is here, so the original and the copy share it; Unity's Instantiate gives the copy
            // its own instance.
            return v;
        }

        // ---------------------------------------------------------------- reset

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingScene = null;
            activeScene = "";
            Time.time = 0;
            Time.frameCount = 0;
            Input.tapped = false;
        }
    }
}
