// Stand-in for iTween (outside code): a small working replacement. Each tween is a component on its
// object that moves its value linearly frame by frame, ends exactly on the target, then sends
// oncomplete by name to oncompletetarget; a new tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only linear exists, and Update moves every tween linearly whatever ease is passed, where
    /// iTween eases, with easeOutExpo by default.
    /// </summary>
    public enum EaseType { linear }

    static readonly string[] axisNames = { "x", "y", "z" };
    string kind;
    readonly float[] from = new float[3], to = new float[3];
    readonly bool[] axes = new bool[3];
    float time, elapsed;
    GameObject completeTarget;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList())
            Engine.Remove(running);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // A missing time converts to 0 and the tween ends on its first frame, where iTween uses
        // one second.
        tween.time = Convert.ToSingle(args["time"]);
        tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.oncomplete = args["oncomplete"] as string;
        Vector3 start = tween.Value;
        float[] current = { start.x, start.y, start.z };
        for (int i = 0; i < 3; i++)
        {
            tween.from[i] = current[i];
            tween.axes[i] = args.ContainsKey(axisNames[i]);
            if (tween.axes[i])
                tween.to[i] = Convert.ToSingle(args[axisNames[i]]);
        }
    }

    Vector3 Value
    {
        get { return kind == "move" ? transform.position : kind == "rotate" ? transform.eulerAngles : transform.localScale; }
        set
        {
            if (kind == "move")
                transform.position = value;
            else if (kind == "rotate")
                transform.eulerAngles = value;
            else
                transform.localScale = value;
        }
    }

    void Update()
    {
        elapsed += Engine.frameTime;
        float t = Math.Min(elapsed / time, 1f);
        Vector3 now = Value;
        float[] value = { now.x, now.y, now.z };
        for (int i = 0; i < 3; i++)
            if (axes[i])
                value[i] = t >= 1 ? to[i] : from[i] + (to[i] - from[i]) * t;
        Value = new Vector3(value[0], value[1], value[2]);
        if (t >= 1)
        {
            Destroy(this);
            if (oncomplete != null)
                Engine.Send(completeTarget, oncomplete);
        }
    }
}
