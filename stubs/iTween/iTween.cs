// Stand-in for iTween: moves, rotates or shakes a transform over time, then calls the oncomplete method by name.
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween is this component on the target, stepped each frame by Time.deltaTime; at the end it calls
/// "oncomplete" on "oncompletetarget" (the tweened object if none is given) and removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }

    private enum Kind { Move, Rotate, Shake }

    private Kind kind;
    private Vector3 to;
    private Vector3 from;
    private float time;
    private float elapsed;
    private bool started;
    private EaseType ease;
    private string oncomplete;
    private GameObject oncompletetarget;

    /// <summary>Pairs of key and value into a table: Hash("position", p, "time", 2f, ...).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to "position" (world space).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, (Vector3)args["position"], args);
    }

    /// <summary>Turns to "rotation" (world euler angles), each axis the short way round.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, (Vector3)args["rotation"], args);
    }

    /// <summary>Shakes the position by up to amount on each axis, fading out, then puts it back.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, amount, Hash("time", time));
    }

    private static void Launch(GameObject target, Kind kind, Vector3 to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = to;
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        if (!started)
        {
            // The start value is taken when the tween first runs, as iTween does.
            started = true;
            from = kind == Kind.Move || kind == Kind.Shake ? transform.position : transform.eulerAngles;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0f || elapsed >= time ? 1f : elapsed / time;
        float e = ease == EaseType.easeInOutQuad ? (t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f) : t;
        switch (kind)
        {
            case Kind.Move:
                transform.position = Vector3.Lerp(from, to, e);
                break;
            case Kind.Rotate:
                transform.eulerAngles = new Vector3(Angle(from.x, to.x, e), Angle(from.y, to.y, e), Angle(from.z, to.z, e));
                break;
            case Kind.Shake:
                float left = 1f - t;
                transform.position = t >= 1f ? from : from + new Vector3(
                    Random.Range(-to.x, to.x) * left, Random.Range(-to.y, to.y) * left, Random.Range(-to.z, to.z) * left);
                break;
        }
        if (t >= 1f)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(oncomplete)) oncompletetarget.SendMessage(oncomplete);
        }
    }

    private static float Angle(float a, float b, float t)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return a + d * t;
    }
}
