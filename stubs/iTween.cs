// Stand-in for the iTween animation library: MoveTo and ScaleTo over time with an optional delay,
// easeOutSine easing, on the keys the scripts pass (x, y, time, delay, easetype).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutSine }

    bool scale;
    Vector3 from, to;
    Hashtable args;
    float time, delay, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time), true);
    }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // Without an easetype this stub eases linearly, while iTween defaults to easeOutExpo; only
        // linear and easeOutSine exist here.
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
    }

    void Update()
    {
        if (args != null)
        {
            from = scale ? transform.localScale : transform.position;
            to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
            args = null;
        }
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01((elapsed - delay) / time);
        if (elapsed < delay) return;
        if (ease == EaseType.easeOutSine) t = Mathf.Sin(t * (float)Math.PI / 2f);
        Vector3 v = Vector3.Lerp(from, to, t);
        if (scale) transform.localScale = v;
        else transform.position = v;
        if (elapsed >= delay + time) Destroy(this);
    }

    float Axis(string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }
}
