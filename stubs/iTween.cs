// Stand-in for iTween (a tweening library): a small working replacement of the calls the game makes.
// Each call adds an iTween component that, after "delay", moves/scales/turns/fades its object over "time".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInExpo, easeOutExpo, easeInOutBack, easeOutElastic }
    enum Kind { Move, Scale, Rotate, Fade }

    static readonly List<iTween> live = new List<iTween>();
    Kind kind;
    bool from, local, begun, stopped;
    Hashtable args;
    float time, delay, clock;
    EaseType ease;
    Vector3 a, b; // start and end (a fade keeps its alpha in x)

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, false); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, true); }

    // Ends the tweens running or waiting on this object (not its children), leaving it where it is.
    public static void Stop(GameObject target)
    {
        live.RemoveAll(t => !t);
        foreach (var t in live.ToArray()) if (t.gameObject == target) t.End();
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
    {
        if (kind == Kind.Fade) // as iTween, a fade includes the children
            foreach (Transform child in target.transform) Launch(child.gameObject, args, kind, from);
        live.RemoveAll(t => !t);
        var tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.from = from;
        tw.args = args;
        tw.local = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
        tw.time = tw.Num("time", 1f);
        tw.delay = tw.Num("delay", 0f);
        object e = args["easeType"] ?? args["easetype"];
        tw.ease = e == null ? EaseType.easeOutExpo
            : e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString());
        if (from)
        {
            // A running tween of the same kind is finished first, so "back to where it was" is its end.
            foreach (var t in live.ToArray())
                if (t.begun && t.kind == kind && t.gameObject == target) { t.Apply(1f); t.End(); }
            tw.b = tw.Current();
            tw.a = tw.Target(tw.b);
            tw.Set(tw.a);
        }
        live.Add(tw);
    }

    void Update()
    {
        if (stopped) return;
        clock += Time.deltaTime;
        if (clock < delay) return;
        if (!begun) Begin();
        if (stopped) return;
        float p = time > 0f ? (clock - delay) / time : 1f;
        if (p >= 1f) { Apply(1f); End(); }
        else Apply(Ease(ease, p));
    }

    void Begin()
    {
        begun = true;
        // As iTween: a newly started tween replaces a running one of the same kind on the object,
        // but gives way to one with the very same arguments (a call repeated every frame).
        foreach (var t in live.ToArray())
            if (t != this && t && t.begun && t.kind == kind && t.gameObject == gameObject)
            {
                if (t.args.Count == args.Count && args.Keys.Cast<object>().All(k => t.args.Contains(k) && Equals(t.args[k], args[k]))) { End(); return; }
                t.End();
            }
        if (!from) { a = Current(); b = Target(a); }
        if (kind == Kind.Rotate) b = new Vector3(a.x + Turn(a.x, b.x), a.y + Turn(a.y, b.y), a.z + Turn(a.z, b.z));
    }

    void End()
    {
        stopped = true;
        live.Remove(this);
        Destroy(this);
    }

    void Apply(float f) { Set(a + (b - a) * f); }

    float Num(string key, float dflt) { return args.Contains(key) ? Convert.ToSingle(args[key]) : dflt; }

    // The end values: the current ones with the given keys replaced.
    Vector3 Target(Vector3 cur)
    {
        if (kind == Kind.Fade) return new Vector3(Num("alpha", Num("a", cur.x)), 0f, 0f);
        if (kind == Kind.Scale)
        {
            object s = args["scale"] ?? args["Scale"];
            if (s is Vector3) return (Vector3)s;
        }
        return new Vector3(Num("x", cur.x), Num("y", cur.y), Num("z", cur.z));
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case Kind.Move: return local ? transform.localPosition : transform.position;
            case Kind.Scale: return transform.localScale;
            case Kind.Rotate: return local ? transform.localEulerAngles : transform.eulerAngles;
            default: return new Vector3(GetAlpha(gameObject), 0f, 0f);
        }
    }

    void Set(Vector3 v)
    {
        switch (kind)
        {
            case Kind.Move: if (local) transform.localPosition = v; else transform.position = v; break;
            case Kind.Scale: transform.localScale = v; break;
            case Kind.Rotate: if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
            default: SetAlpha(gameObject, v.x); break;
        }
    }

    // Shortest signed turn in degrees from one angle to another, in [-180, 180).
    static float Turn(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }

    // The alpha lives on the first of: GUITexture, GUIText, UI Image, UI Text, the renderer's material.
    static float GetAlpha(GameObject g)
    {
        var gt = g.GetComponent<GUITexture>(); if (gt) return gt.color.a;
        var tx = g.GetComponent<GUIText>(); if (tx) return tx.color.a;
        var im = g.GetComponent<UnityEngine.UI.Image>(); if (im) return im.color.a;
        var ut = g.GetComponent<UnityEngine.UI.Text>(); if (ut) return ut.color.a;
        var r = g.GetComponent<Renderer>(); if (r) return r.material.color.a;
        return 1f;
    }

    static void SetAlpha(GameObject g, float alpha)
    {
        Color c;
        var gt = g.GetComponent<GUITexture>(); if (gt) { c = gt.color; c.a = alpha; gt.color = c; return; }
        var tx = g.GetComponent<GUIText>(); if (tx) { c = tx.color; c.a = alpha; tx.color = c; return; }
        var im = g.GetComponent<UnityEngine.UI.Image>(); if (im) { c = im.color; c.a = alpha; im.color = c; return; }
        var ut = g.GetComponent<UnityEngine.UI.Text>(); if (ut) { c = ut.color; c.a = alpha; ut.color = c; return; }
        var r = g.GetComponent<Renderer>(); if (r) { c = r.material.color; c.a = alpha; r.material.color = c; }
    }

    // Fraction of the way at progress t in [0, 1) for each ease (the standard formulas).
    static float Ease(EaseType e, float t)
    {
        switch (e)
        {
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeInOutBack:
                {
                    float s = 1.70158f * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                }
            case EaseType.easeOutElastic:
                {
                    const float p = 0.3f;
                    if (t <= 0f) return 0f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4f) * (2 * Math.PI) / p) + 1);
                }
            default: return 1f - (float)Math.Pow(2, -10 * t); // easeOutExpo
        }
    }
}
