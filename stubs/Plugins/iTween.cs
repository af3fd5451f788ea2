// Stand-in for the iTween plug-in: each tween is a component on its object that moves, scales,
// rotates, fades, shakes or punches it on the engine's frames, in scaled time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic, easeOutSine, easeInOutSine, easeOutBack, easeOutElastic, easeInBack, easeOutExpo }

    public enum LoopType { none, loop, pingPong }

    private enum Kind { Move, Scale, Rotate, Fade, Shake, Punch }

    private Kind kind;
    private Hashtable args;
    private float time, delay, elapsed;
    private EaseType ease;
    private LoopType loop;
    private bool local, begun, from, backwards;
    private Vector3 start, end;
    private Vector3[] path;
    private Quaternion startRotation;
    private readonly List<Material> materials = new List<Material>();
    private readonly List<float> startAlpha = new List<float>(), endAlpha = new List<float>();

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args, bool from = false)
    {
        // Each call adds its own component and runs beside any tween already on the object; iTween
        // instead stops an older tween of the same kind when a new one starts on that object.
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.from = from;
        t.time = Number(args, "time", 1);
        t.delay = Number(args, "delay", 0);
        t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (from || t.delay <= 0) t.Begin();
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveBy(GameObject target, Hashtable args) { args["by"] = true; Launch(target, Kind.Move, args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time), true); }
    public static void RotateBy(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Rotate, Hash("amount", amount, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("amount", alpha, "time", time)); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args, true); }
    public static void FadeFrom(GameObject target, float alpha, float time) { FadeFrom(target, Hash("amount", alpha, "time", time)); }
    /// <summary>
    /// ColorTo here only changes alpha, read from "amount" or "a"; iTween's ColorTo also changes
    /// the red, green and blue channels.
    /// </summary>
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Hash("amount", amount, "time", time)); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }

    /// <summary>Ends the object's tweens where they are.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.transform.GetComponentsInChildren<iTween>())
            if (t.gameObject == target) DestroyImmediate(t);
    }

    private Vector3 Position { get { return local ? transform.localPosition : transform.position; } set { if (local) transform.localPosition = value; else transform.position = value; } }

    private Vector3 Axes(Vector3 current)
    {
        return new Vector3(Number(args, "x", current.x), Number(args, "y", current.y), Number(args, "z", current.z));
    }

    /// <summary>Takes the start values when the delay is over.</summary>
    private void Begin()
    {
        begun = true;
        switch (kind)
        {
            case Kind.Move:
                start = Position;
                if (args.ContainsKey("path"))
                {
                    Vector3[] points = (Vector3[])args["path"];
                    path = (Vector3[])points.Clone();
                    // A path here runs in straight pieces from its first point, so the object
                    // jumps there when the tween begins; iTween curves through the points and by
                    // default first moves from the current position onto the path.
                    start = path[0];
                    end = path[path.Length - 1];
                }
                else if (args.ContainsKey("by")) end = start + new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
                else end = args.ContainsKey("position") ? (Vector3)args["position"] : Axes(start);
                break;
            case Kind.Scale:
                start = transform.localScale;
                end = args.ContainsKey("scale") ? (Vector3)args["scale"] : Axes(start);
                break;
            case Kind.Rotate:
                startRotation = transform.localRotation;
                end = (Vector3)args["amount"] * 360;
                break;
            case Kind.Shake:
            case Kind.Punch:
                start = transform.localPosition;
                end = (Vector3)args["amount"];
                break;
            case Kind.Fade:
                // The alpha is read from "amount", then "a", else 0; iTween's FadeTo also takes an
                // "alpha" key, which this stub ignores, so such a hash fades to 0 here.
                float alpha = Number(args, "amount", Number(args, "a", 0));
                foreach (Renderer r in GetComponentsInChildren<Renderer>())
                {
                    materials.Add(r.material);
                    startAlpha.Add(r.material.color.a);
                    endAlpha.Add(alpha);
                }
                break;
        }
        if (from)
        {
            Vector3 swap = start; start = end; end = swap;
            for (int i = 0; i < materials.Count; i++) { float a = startAlpha[i]; startAlpha[i] = endAlpha[i]; endAlpha[i] = a; }
        }
        Apply(0);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return;
        }
        if (!begun) Begin();
        elapsed += dt;
        float t = elapsed >= time - 1e-4f ? 1 : elapsed / time;
        Apply(backwards ? 1 - t : t);
        if (t < 1) return;
        if (loop != LoopType.none)
        {
            elapsed = 0;
            if (loop == LoopType.pingPong) backwards = !backwards;
            return;
        }
        if (kind == Kind.Shake || kind == Kind.Punch) transform.localPosition = start;
        // Only oncomplete and oncompletetarget are read, and the message is sent with no argument;
        // iTween also honours oncompleteparams and the onstart and onupdate callbacks.
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"]);
        }
        DestroyImmediate(this);
    }

    private void Apply(float t)
    {
        float e = Ease(t);
        switch (kind)
        {
            case Kind.Move:
                Position = path == null ? start + (end - start) * e : AlongPath(e);
                break;
            case Kind.Scale:
                transform.localScale = start + (end - start) * e;
                break;
            case Kind.Rotate:
                transform.localRotation = startRotation * Quaternion.Euler(end * e);
                break;
            case Kind.Shake:
                Vector3 r = Random.insideUnitSphere;
                transform.localPosition = start + Vector3.Scale(end, r) * (1 - t);
                break;
            case Kind.Punch:
                transform.localPosition = start + end * (Mathf.Sin(t * Mathf.PI * 4) * (1 - t));
                break;
            case Kind.Fade:
                for (int i = 0; i < materials.Count; i++)
                {
                    Color c = materials[i].color;
                    c.a = startAlpha[i] + (endAlpha[i] - startAlpha[i]) * e;
                    materials[i].color = c;
                }
                break;
        }
    }

    /// <summary>A point on the path's straight pieces, a share e of its length along.</summary>
    private Vector3 AlongPath(float e)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        float left = e * total;
        for (int i = 1; i < path.Length; i++)
        {
            float d = Vector3.Distance(path[i - 1], path[i]);
            if (left <= d && d > 0) return Vector3.Lerp(path[i - 1], path[i], left / d);
            left -= d;
        }
        return path[path.Length - 1];
    }

    private float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
            case EaseType.easeOutBack: { float u = t - 1; return 1 + u * u * (2.70158f * u + 1.70158f); }
            case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            case EaseType.easeOutElastic: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t) * Mathf.Cos(t * 20);
            case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            default: { float u = 1 - t; return 1 - u * u * u; }
        }
    }
}
