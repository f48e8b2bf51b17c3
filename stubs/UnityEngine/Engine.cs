// Stand-in for Unity's player loop: the host-facing Engine (Step, Run, Reset, Layers, BuildScenes) that plays Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Coroutine> invokes = new List<Coroutine>();
        internal static int frame;
        public static string[] Layers = DefaultLayers();
        public static List<string> BuildScenes = new List<string>();

        static string[] DefaultLayers()
        {
            string[] layers = new string[32];
            layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water"; layers[5] = "UI";
            return layers;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed && b.awoken && b.enabled && go.activeInHierarchy) yield return b;
        }

        public static void Step()
        {
            frame++;
            // Each step is one fixed 0.02-second frame scaled by timeScale, so unlike Unity
            // deltaTime never varies with frame rate and FixedUpdate runs exactly once per step.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.unscaledNow += Time.fixedDeltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; b.Message("Start"); }
            if (Time.timeScale > 0)
            {
                Phase("FixedUpdate");
                // Bodies only move by their velocity here; there is no gravity, collision or
                // contact, unlike Unity's 2D physics.
                foreach (GameObject go in objects.ToList())
                    foreach (Rigidbody2D rb in go.components.OfType<Rigidbody2D>())
                        if (rb.bodyType != RigidbodyType2D.Static && go.activeInHierarchy)
                            go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            Phase("Update");
            RunDue(coroutines);
            RunDue(invokes);
            Phase("LateUpdate");
            FlushDestroys();
            Input.EndFrame();
        }

        static void Phase(string method)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) b.Message(method);
        }

        static void RunDue(List<Coroutine> list)
        {
            foreach (Coroutine c in list.ToList())
                if (!c.done && c.due()) Advance(c);
            list.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            int steps = (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4);
            for (int i = 0; i < steps; i++) Step();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            frame = 0;
            Time.now = Time.unscaledNow = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Layers = DefaultLayers();
            BuildScenes = new List<string>();
            SceneManagement.SceneManager.Clear();
        }

        internal static void Advance(Coroutine c)
        {
            if (c.done) return;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            if (!c.routine.MoveNext()) { c.done = true; return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) { double at = Time.now + w.seconds; c.due = () => Time.now >= at - 1e-4; }
            else if (y is WaitForSecondsRealtime r) { double at = Time.unscaledNow + r.seconds; c.due = () => Time.unscaledNow >= at - 1e-4; }
            else if (y is Coroutine inner) c.due = () => inner.done;
            else { int f = frame; c.due = () => frame > f; }
        }

        internal static IEnumerator Once(Action action)
        {
            action();
            yield break;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (GameObject g in go.Subtree().ToList())
                {
                    foreach (Component c in g.components.ToList()) DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.awoken && b.enabled && c.gameObject.activeInHierarchy) b.Message("OnDisable");
                    if (b.awoken) b.Message("OnDestroy");
                    StopCoroutines(b);
                }
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
    }
}
