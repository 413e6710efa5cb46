// Stands in for the Unity engine: its host's side, with scenes, keys, frames, clicks and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    public static Dictionary<int, Action> scenes = new();
    public static bool quit;

    internal static List<GameObject> roots = new();
    internal static HashSet<GameObject> kept = new(), doomed = new();
    internal static HashSet<KeyCode> keys = new(), pressed = new();
    internal static List<Routine> routines = new();
    internal static bool loading;
    internal static int activeScene, nextScene = -1;
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();
    static int frame;
    static float time;

    // Down for the next frame only.
    public static void Press(KeyCode key) => pressed.Add(key);

    // Handled at the end of the frame that has run, after its Updates. False when no button has
    // that name; a hidden or disabled one does nothing.
    public static bool Click(string name)
    {
        Button button = Objects(true).Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button != null && button.enabled && button.gameObject.activeInHierarchy) button.onClick();
        EndFrame();
        return button != null;
    }

    // Objects that are not kept go, then the scene is built and its shown objects wake.
    public static void Load(int index)
    {
        roots.RemoveAll(g => !kept.Contains(g));
        activeScene = index;
        nextScene = -1;
        loading = true;
        if (scenes.TryGetValue(index, out Action build)) build();
        loading = false;
        foreach (GameObject g in roots.ToList()) g.Wake();
    }

    // A prefab stands outside every scene: it gets no calls and is never found.
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        roots.Remove(prefab);
        return prefab;
    }

    public static void Frame()
    {
        keys = pressed;
        pressed = new HashSet<KeyCode>();
        frame++;
        time += Time.deltaTime;
        List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour m in behaviours.Where(m => m.enabled && !m.started))
        {
            m.started = true;
            m.Call("Start");
        }
        foreach (MonoBehaviour m in behaviours.Where(m => m.enabled && m.gameObject.activeInHierarchy)) m.Call("Update");
        foreach (Routine r in routines.ToList())
        {
            if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (r.frame < frame && time >= r.until) r.Step();
        }
        Trigger();
        EndFrame();
    }

    static void EndFrame()
    {
        foreach (GameObject g in doomed) g.transform.Detach();
        doomed.Clear();
        if (nextScene >= 0) Load(nextScene);
    }

    internal static List<GameObject> Objects(bool hiddenToo)
    {
        List<GameObject> found = new List<GameObject>();
        void Collect(GameObject g)
        {
            if (!g.activeSelf && !hiddenToo) return;
            found.Add(g);
            foreach (Transform child in g.transform.children) Collect(child.gameObject);
        }
        foreach (GameObject root in roots) Collect(root);
        return found;
    }

    // Boxes trigger when they begin to overlap; two without a Rigidbody2D are static and never do.
    static void Trigger()
    {
        List<BoxCollider2D> boxes = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled).ToList();
        bool[] body = boxes.Select(b => b.GetComponent<Rigidbody2D>() != null).ToArray();
        HashSet<(BoxCollider2D, BoxCollider2D)> now = new();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider2D a = boxes[i], b = boxes[j];
                if (!body[i] && !body[j] || !Overlap(a, b)) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                Enter(a, b);
                Enter(b, a);
            }
        }
        touching = now;
    }

    static bool Overlap(BoxCollider2D a, BoxCollider2D b)
    {
        Vector3 d = a.transform.position + a.offset - b.transform.position - b.offset;
        return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
    }

    static void Enter(BoxCollider2D box, BoxCollider2D other)
    {
        foreach (MonoBehaviour m in box.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Call("OnTriggerEnter2D", other);
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public int frame;
        public float until;

        // Runs to the next yield: null waits a frame, WaitForSeconds its scaled time.
        public void Step()
        {
            frame = Engine.frame;
            if (steps.MoveNext()) until = time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
            else routines.Remove(this);
        }
    }
}
