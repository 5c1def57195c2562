// Stand-in for the iTween animation asset: the tweens the scripts start, run over frames by a
// component on the target, all with a linear curve.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInBack, easeOutBack, easeOutCubic, easeOutElastic, easeInElastic }
    public enum LoopType { none, pingPong }

    Vector3 from, to;
    Action<Vector3> apply;
    Action finish;
    float duration, elapsed;
    bool pingPong, unscaled, done;

    /// <summary>
    /// Keys are case-insensitive: "Scale" and "scale" are one key.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Jumps to the given x/y/z and moves back to where the object was.
    /// </summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var t = target.transform;
        bool local = args["islocal"] is bool b && b;
        var current = local ? t.localPosition : t.position;
        Begin(target, args, Axes(args, current), current, v => { if (local) t.localPosition = v; else t.position = v; });
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Begin(target, args, args["scale"] is Vector3 s ? s : Axes(args, t.localScale), t.localScale, v => t.localScale = v);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Begin(target, args, t.localScale, args["scale"] is Vector3 s ? s : Axes(args, t.localScale), v => t.localScale = v);
    }

    public static void RotateFrom(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Begin(target, args, Axes(args, t.eulerAngles), t.eulerAngles, v => t.eulerAngles = v);
    }

    /// <summary>
    /// Sends "onupdate" with each value; the last call carries exactly "to".
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        string method = (string)args["onupdate"];
        var tween = Begin(target, args, new Vector3(Convert.ToSingle(args["from"]), 0), new Vector3(Convert.ToSingle(args["to"]), 0),
            v => target.SendMessage(method, v.x));
        tween.finish = () => target.SendMessage(method, args["to"]);
    }

    static Vector3 Axes(Hashtable args, Vector3 v) => new Vector3(
        args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : v.x,
        args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : v.y,
        args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : v.z);

    static iTween Begin(GameObject target, Hashtable args, Vector3 from, Vector3 to, Action<Vector3> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = from;
        tween.to = to;
        tween.apply = apply;
        tween.finish = () => apply(to);
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        tween.unscaled = args["ignoretimescale"] is bool b && b;
        apply(from);
        return tween;
    }

    void Update()
    {
        if (done) return;
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        float p = duration > 0 ? elapsed / duration : 1f;
        if (pingPong)
        {
            p %= 2f;
            apply(Vector3.Lerp(from, to, p > 1f ? 2f - p : p));
        }
        else if (p >= 1f)
        {
            done = true;
            finish();
            Destroy(this);
        }
        else
        {
            apply(Vector3.Lerp(from, to, p));
        }
    }
}
