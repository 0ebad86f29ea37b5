// Stand-in for iTween: a small working tween engine with the calls, keys, ease types and loop types the game uses; callbacks go by SendMessage to their target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeInSine,
        easeOutQuint,
        easeOutExpo
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    // Frames land on float sums of Time.deltaTime, so times are compared with this slack.
    private const float Slack = 1e-4f;

    private Hashtable args;
    private string type, method;
    private EaseType easeType;
    private LoopType loopType;
    private float time, delay, waited, runningTime;
    private bool isLocal, running, reverse, looped, disposed;
    private float[] from, to, last;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length - 1; i += 2)
            table.Add(args[i], args[i + 1]);
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        if (args["position"] is Transform other)
            args["position"] = other.position;
        Launch(target, args, "move", "to");
    }

    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Clean(args), "move", "add"); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "rotate", "to"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Clean(args), "rotate", "add"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "scale", "to"); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake", "position"); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake", "scale"); }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        if (args["from"] == null || args["to"] == null || args["from"].GetType() != args["to"].GetType())
        {
            Debug.LogError("iTween Error: ValueTo() requires 'from' and 'to' values of the same type.");
            return;
        }
        Launch(target, args, "value", args["from"].GetType().Name.ToLowerInvariant());
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.Dispose();
    }

    // Numbers become floats and keys lower case, as iTween's CleanArgs does; the caller's table is left alone.
    private static Hashtable Clean(Hashtable args)
    {
        var clean = new Hashtable(args.Count);
        foreach (DictionaryEntry entry in args)
        {
            object value = entry.Value;
            if (value is int i)
                value = (float)i;
            else if (value is double d)
                value = (float)d;
            clean[entry.Key.ToString().ToLowerInvariant()] = value;
        }
        return clean;
    }

    private static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.type = type;
        tween.method = method;
        tween.time = args["time"] is float t ? t : 1f;
        tween.delay = args["delay"] is float d ? d : 0f;
        tween.isLocal = args["islocal"] is bool local && local;
        tween.easeType = Parse(args["easetype"], EaseType.easeOutExpo);
        tween.loopType = Parse(args["looptype"], LoopType.none);
    }

    private static T Parse<T>(object value, T fallback) where T : struct
    {
        if (value is T known)
            return known;
        if (value is string name && Enum.TryParse(name, true, out T parsed))
            return parsed;
        return fallback;
    }

    private void Start()
    {
        if (delay <= 0f && !disposed)
            TweenStart();
    }

    private void Update()
    {
        if (disposed)
            return;
        if (!running)
        {
            waited += Time.deltaTime;
            if (waited >= delay - Slack)
                TweenStart();
            return;
        }
        runningTime += Time.deltaTime;
        if (runningTime >= time - Slack)
        {
            TweenComplete();
            return;
        }
        float percentage = runningTime / time;
        Apply(reverse ? 1f - percentage : percentage);
        Send("onupdate");
    }

    private void TweenStart()
    {
        Send("onstart");
        if (!looped)
        {
            ConflictCheck();
            GenerateTargets();
        }
        running = true;
    }

    // The exact end value, then either the end of the tween or the next round of its loop.
    private void TweenComplete()
    {
        Apply(reverse ? 0f : 1f);
        if (type == "value")
            Send("onupdate");
        if (loopType == LoopType.none)
        {
            Dispose();
        }
        else
        {
            if (loopType == LoopType.loop)
                Apply(0f);
            else
                reverse = !reverse;
            runningTime = waited = 0f;
            running = false;
            looped = true;
            if (delay <= 0f)
                TweenStart();
        }
        Send("oncomplete");
    }

    private void Dispose()
    {
        disposed = true;
        Destroy(this);
    }

    // iTween's rule: a running tween of the same type and method is replaced (or, with identical
    // arguments, the newcomer gives way); a different method or any value tween ends the search.
    private void ConflictCheck()
    {
        foreach (iTween item in GetComponents<iTween>())
        {
            if (item.type == "value")
                return;
            if (item == this || item.disposed || !item.running || item.type != type)
                continue;
            if (item.method != method)
                return;
            if (SameArgs(item.args, args))
                Dispose();
            else
                item.Dispose();
            return;
        }
    }

    private static bool SameArgs(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count)
            return false;
        foreach (DictionaryEntry entry in b)
        {
            if (!a.ContainsKey(entry.Key) || !Equals(a[entry.Key], entry.Value))
                return false;
        }
        return true;
    }

    private void GenerateTargets()
    {
        if (type == "value")
        {
            from = ToFloats(args["from"]);
            to = ToFloats(args["to"]);
        }
        else
        {
            Vector3 start = method == "add" ? Vector3.zero : Current();
            Vector3 end;
            if (type == "shake" || method == "add")
                end = Target("amount", Vector3.zero, true);
            else
                end = Target(type == "move" ? "position" : type == "rotate" ? "rotation" : "scale", start, false);
            if (type == "rotate" && method == "to")
                end = new Vector3(Clerp(start.x, end.x), Clerp(start.y, end.y), Clerp(start.z, end.z));
            from = new[] { start.x, start.y, start.z };
            to = new[] { end.x, end.y, end.z };
            last = from;
        }
        if (args["speed"] is float speed && speed > 0f && type != "shake")
        {
            float sum = 0f;
            for (int i = 0; i < from.Length; i++)
                sum += (to[i] - from[i]) * (to[i] - from[i]);
            time = Mathf.Sqrt(sum) / speed;
        }
    }

    // The end value: the key's vector (added to basis when adding), else basis with "x"/"y"/"z" set or added.
    private Vector3 Target(string key, Vector3 basis, bool add)
    {
        if (args[key] is Vector3 v)
            return add ? basis + v : v;
        if (args["x"] is float x)
            basis.x = add ? basis.x + x : x;
        if (args["y"] is float y)
            basis.y = add ? basis.y + y : y;
        if (args["z"] is float z)
            basis.z = add ? basis.z + z : z;
        return basis;
    }

    // The end angle taken the short way round from start, as iTween's clerp.
    private static float Clerp(float start, float end)
    {
        if (end - start < -180f)
            return end + 360f;
        return end - start > 180f ? end - 360f : end;
    }

    private static float[] ToFloats(object value)
    {
        return value switch
        {
            float f => new[] { f },
            Vector2 v => new[] { v.x, v.y },
            Vector3 v => new[] { v.x, v.y, v.z },
            Color c => new[] { c.r, c.g, c.b, c.a },
            _ => throw new ArgumentException("iTween: ValueTo cannot tween a " + value.GetType().Name)
        };
    }

    private static object FromFloats(float[] v)
    {
        return v.Length switch
        {
            1 => v[0],
            2 => new Vector2(v[0], v[1]),
            3 => new Vector3(v[0], v[1], v[2]),
            _ => new Color(v[0], v[1], v[2], v[3])
        };
    }

    private static Vector3 ToVector(float[] v) { return new Vector3(v[0], v[1], v[2]); }

    // Penner's curves on 0..1, exact at both ends.
    private float Ease(float value)
    {
        if (value <= 0f || value >= 1f)
            return value <= 0f ? 0f : 1f;
        return easeType switch
        {
            EaseType.linear => value,
            EaseType.easeInOutQuad => value < 0.5f ? 2f * value * value : 1f - 2f * (1f - value) * (1f - value),
            EaseType.easeInSine => 1f - Mathf.Cos(value * Mathf.PI * 0.5f),
            EaseType.easeOutQuint => 1f + Mathf.Pow(value - 1f, 5f),
            _ => 1f - Mathf.Pow(2f, -10f * value)
        };
    }

    // The transform value this tween drives: scale, euler angles or position, local or world.
    private Vector3 Current()
    {
        Transform t = transform;
        if (type == "scale" || method == "scale")
            return t.localScale;
        if (type == "rotate")
            return isLocal ? t.localEulerAngles : t.eulerAngles;
        return isLocal ? t.localPosition : t.position;
    }

    private void SetCurrent(Vector3 v)
    {
        Transform t = transform;
        if (type == "scale" || method == "scale")
            t.localScale = v;
        else if (type == "rotate" && isLocal)
            t.localRotation = Quaternion.Euler(v);
        else if (type == "rotate")
            t.rotation = Quaternion.Euler(v);
        else if (isLocal)
            t.localPosition = v;
        else
            t.position = v;
    }

    // Puts the tween at the given point (0 = start, 1 = end). Adds go by increments in the object's
    // own space, as iTween's Translate/Rotate; shakes jitter around the start by a shrinking amount.
    private void Apply(float percentage)
    {
        float eased = Ease(percentage);
        var value = new float[from.Length];
        for (int i = 0; i < value.Length; i++)
            value[i] = from[i] + (to[i] - from[i]) * eased;
        if (type == "value")
        {
            args["onupdateparams"] = FromFloats(value);
        }
        else if (type == "shake")
        {
            float damp = 1f - percentage;
            var offset = new Vector3(UnityEngine.Random.Range(-to[0] * damp, to[0] * damp), UnityEngine.Random.Range(-to[1] * damp, to[1] * damp), UnityEngine.Random.Range(-to[2] * damp, to[2] * damp));
            SetCurrent(ToVector(from) + offset);
        }
        else if (method == "add")
        {
            Vector3 delta = ToVector(value) - ToVector(last);
            if (type == "move")
                transform.Translate(delta);
            else
                transform.Rotate(delta);
            last = value;
        }
        else
        {
            SetCurrent(ToVector(value));
        }
    }

    private void Send(string callback)
    {
        if (!(args[callback] is string message))
            return;
        GameObject receiver = args[callback + "target"] as GameObject ?? gameObject;
        if (receiver != null)
            receiver.SendMessage(message, args[callback + "params"], SendMessageOptions.DontRequireReceiver);
    }
}
