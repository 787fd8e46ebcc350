// Stand-in of the iTween plug-in, written for the project's scripts: MoveTo, MoveBy, RotateTo and ScaleTo
// really move, turn and scale the object over "time" seconds after "delay", linearly; the other
// arguments (easeType, loopType, movetopath) are accepted and ignored. A tween that starts replaces a
// running one of the same kind on the same object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    internal enum Kind { Move, Rotate, Scale }

    internal class Tween
    {
        public GameObject target;
        public Kind kind;
        public double start;
        public float duration;
        public bool local, running, relative;
        public Vector3 from, to;
    }

    internal static readonly List<Tween> tweens = new List<Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, Kind.Move, args, (Vector3)args["position"]);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, Kind.Rotate, args, (Vector3)args["rotation"]);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => RotateTo(target, Hash("rotation", rotation, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, Kind.Scale, args, (Vector3)args["scale"]);

    /// <summary>Moves by x, y, z along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args) =>
        Add(target, Kind.Move, args, new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z")), true);

    static float Number(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f;

    static void Add(GameObject target, Kind kind, Hashtable args, Vector3 to, bool relative = false)
    {
        tweens.Add(new Tween
        {
            target = target, kind = kind, to = to, relative = relative,
            start = Time.time + Number(args, "delay"),
            duration = Number(args, "time"),
            local = args.ContainsKey("islocal") && (bool)args["islocal"],
        });
    }

    /// <summary>One frame of every tween; called by the engine's frame.</summary>
    internal static void Advance()
    {
        foreach (Tween t in tweens.ToList())
        {
            if (Time.time < t.start || !tweens.Contains(t))
                continue;
            Transform tr = t.target.transform;
            if (!t.running)
            {
                tweens.RemoveAll(o => o != t && o.running && o.target == t.target && o.kind == t.kind);
                t.running = true;
                t.from = t.kind == Kind.Scale ? tr.localScale : t.kind == Kind.Rotate ? tr.eulerAngles : t.local ? tr.localPosition : tr.position;
                if (t.relative)
                    t.to = t.from + tr.rotation * t.to;
            }
            float k = t.duration <= 0 ? 1f : Mathf.Clamp01((float)((Time.time - t.start) / t.duration));
            switch (t.kind)
            {
                case Kind.Scale:
                    tr.localScale = Vector3.Lerp(t.from, t.to, k);
                    break;
                case Kind.Rotate:
                    tr.eulerAngles = t.from + new Vector3(Mathf.DeltaAngle(t.from.x, t.to.x), Mathf.DeltaAngle(t.from.y, t.to.y), Mathf.DeltaAngle(t.from.z, t.to.z)) * k;
                    break;
                default:
                    if (t.local) tr.localPosition = Vector3.Lerp(t.from, t.to, k);
                    else tr.position = Vector3.Lerp(t.from, t.to, k);
                    break;
            }
            if (k >= 1f)
                tweens.Remove(t);
        }
    }
}
