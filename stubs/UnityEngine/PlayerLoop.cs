/*
 * Stand-in for Unity's engine: the frame loop. A frame calls Start, FixedUpdate, the physics step
 * with its contacts, Update, the coroutines, the due Destroys and then a requested scene load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
        }

        internal const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject, GameObject)> contacts = new List<(GameObject, GameObject)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<GameObject, float> dueDestroys = new Dictionary<GameObject, float>();
        static float time;
        static int frame;
        internal static bool quit;

        static IEnumerable<MonoBehaviour> Behaviours => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        internal static void Step()
        {
            StartAll();
            foreach (var b in Behaviours.Where(b => b.started))
            {
                Call(b, "FixedUpdate");
            }
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                body.transform.position += (Vector3)(body.velocity * step);
                body.transform.angle = body.dueAngle ?? body.transform.angle;
                body.dueAngle = null;
            }
            foreach (var (a, b) in contacts.ToList())
            {
                Collide(a, b, "OnCollisionStay2D");
            }
            foreach (var b in Behaviours.Where(b => b.started))
            {
                Call(b, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || (r.body.Current is AsyncOperation || r.frame < frame) && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
            time += step;
            frame++;
            foreach (var o in dueDestroys.Where(d => d.Value <= time + step / 2).Select(d => d.Key).ToList())
            {
                Remove(o);
            }
            Input.down.Clear();
            if (SceneManager.requested != null)
            {
                Load(SceneManager.requested);
            }
        }

        // Calls Start once on each component that has not started yet, also on those that a Start makes.
        static void StartAll()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours.Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var b in fresh)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        // Empties the scene and builds the named one; its components start before its first frame.
        internal static void Load(string scene)
        {
            SceneManager.requested = null;
            foreach (var o in objects.ToList())
            {
                Remove(o);
            }
            routines.Clear();
            SceneManager.scenes[scene]();
            StartAll();
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            Invoke(b, b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), args);
        }

        // A script's exception is logged, as Unity does, and the frame goes on.
        internal static void Invoke(object target, MethodInfo m, params object[] args)
        {
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        // Calls method on both objects, each with the other as collision.gameObject.
        internal static void Collide(GameObject a, GameObject b, string method)
        {
            foreach (var m in a.components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, method, new Collision2D { gameObject = b });
            }
            foreach (var m in b.components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, method, new Collision2D { gameObject = a });
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        // Runs the coroutine to its next yield; a yielded AsyncOperation is waited for first.
        static bool Advance(Routine r)
        {
            (r.body.Current as AsyncOperation)?.task.Wait();
            r.frame = frame;
            try
            {
                return r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        // A later call does not postpone an earlier one.
        internal static void Destroy(Object obj, float t)
        {
            if (obj is GameObject o && !o.destroyed && !dueDestroys.ContainsKey(o))
            {
                dueDestroys[o] = time + t;
            }
        }

        static void Remove(GameObject o)
        {
            dueDestroys.Remove(o);
            objects.Remove(o);
            contacts.RemoveAll(c => c.Item1 == o || c.Item2 == o);
            o.destroyed = true;
            foreach (var c in o.components)
            {
                c.destroyed = true;
            }
            foreach (var child in o.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
        }

        // Copies original, and its children, into the scene; references inside the copy point at the copy.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, original.name + "(Clone)", copies);
            foreach (var c in copies.Values.OfType<MonoBehaviour>())
            {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.angle = rotation.z;
            return copy;
        }

        static GameObject Copy(GameObject original, string name, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.local = original.transform.local;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                copies[c] = copy.AddComponent((Component)c.Copy());
            }
            foreach (var child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, child.gameObject.name, copies);
                childCopy.transform.parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Back to a new game before a Load: no keys held, no time passed.
        internal static void Reset()
        {
            Input.held.Clear();
            Input.down.Clear();
            SceneManager.requested = null;
            time = 0;
            frame = 0;
            quit = false;
        }
    }
}
