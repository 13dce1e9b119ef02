// Stand-in for the iTween plugin: moves and scales an object over "time" seconds (linear for every
// ease type), then sends "oncomplete" to "oncompletetarget" with "oncompleteparams". A move adds its
// step each frame, so a parent's own move carries on beneath it. A new move or scale on an object
// replaces the one it is running. Keys match whatever their case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInElastic,
        easeOutBounce
    }

    Hashtable args;
    bool scale, done;
    Vector3 from, to, at;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    static float Get(Hashtable args, string key, float value) => args.Contains(key) ? Convert.ToSingle(args[key]) : value;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var p = target.transform.position;
        Launch(target, args, false, args.Contains("position") ? (Vector3)args["position"] : new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z)));
    }

    public static void MoveBy(GameObject target, Hashtable args) =>
        Launch(target, args, false, target.transform.position + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)));

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true, (Vector3)args["scale"]);

    static void Launch(GameObject target, Hashtable args, bool scale, Vector3 to)
    {
        foreach (var running in target.GetComponents<iTween>())
        {
            if (running.scale == scale && !running.done)
            {
                running.done = true;
                Destroy(running);
            }
        }
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scale = scale;
        tween.from = tween.at = scale ? target.transform.localScale : target.transform.position;
        tween.to = to;
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        var time = Get(args, "time", 1);
        elapsed += Time.deltaTime;
        var value = Vector3.Lerp(from, to, elapsed / time);
        if (scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.position += value - at;
            at = value;
        }
        if (elapsed >= time)
        {
            done = true;
            Destroy(this);
            var method = args["oncomplete"] as string;
            if (!string.IsNullOrEmpty(method))
            {
                ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method, args["oncompleteparams"]);
            }
        }
    }
}
