// Stand-in for the iTween tween library: each tween is an iTween component on the tweened
// GameObject that waits its delay, runs over Time.deltaTime and removes itself at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types exist here, while the real iTween offers many more, such as
    /// easeInOutSine, spring and bounce.
    /// </summary>
    public enum EaseType { linear, easeOutExpo }

    enum Kind { Move, Rotate, Scale, Fade, Audio }

    // Not serialized: a copy made by Instantiate has no args and removes itself.
    Kind kind;
    Hashtable args;
    bool local, running;
    float delay, duration, elapsed;
    EaseType ease;
    Renderer[] renderers;
    AudioSource source;
    float[] start, end;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Move, Hash("amount", amount, "time", time), false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time), false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, true); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args, false); }
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, Kind.Fade, Hash("alpha", alpha, "time", time), false); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args, true); }
    public static void AudioTo(GameObject target, Hashtable args) { Launch(target, Kind.Audio, args, false); }

    // A new tween replaces a running one of the same kind on the object. From forms put the
    // object at the given value at once and tween back to where it was.
    static void Launch(GameObject target, Kind kind, Hashtable args, bool from)
    {
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other.kind == kind)
            {
                other.enabled = false;
                Destroy(other);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only islocal, delay, time, easetype and the oncomplete keys are read here. The real
        // iTween also honours speed, looptype, onstart and onupdate, and these are ignored.
        tween.local = args["islocal"] is bool b && b;
        tween.delay = Number(args["delay"], 0f);
        tween.duration = Number(args["time"], 1f);
        object ease = args["easetype"];
        tween.ease = ease is string s ? (EaseType)Enum.Parse(typeof(EaseType), s) : ease is EaseType e ? e : EaseType.easeOutExpo;
        tween.renderers = target.GetComponentsInChildren<Renderer>();
        tween.source = target.GetComponent<AudioSource>();
        if (from)
        {
            tween.end = tween.Read();
            tween.Write(tween.Goal(tween.end));
        }
    }

    void Update()
    {
        if (args == null)
        {
            Destroy(this);
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!running)
        {
            running = true;
            start = Read();
            if (end == null)
                end = Goal(start);
            if (kind == Kind.Rotate)
            {
                // Each angle takes the short way round.
                for (int i = 0; i < 3; i++)
                    end[i] = start[i] + ((end[i] - start[i]) % 360f + 540f) % 360f - 180f;
            }
        }
        float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
        float k = t >= 1f ? 1f : Ease(t);
        float[] now = new float[start.Length];
        for (int i = 0; i < now.Length; i++)
            now[i] = start[i] + (end[i] - start[i]) * k;
        Write(now);
        if (t < 1f)
            return;
        enabled = false;
        Destroy(this);
        if (args["oncomplete"] is string message)
        {
            GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
            target.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
            default: return t;
        }
    }

    float[] Read()
    {
        switch (kind)
        {
            case Kind.Move: return Floats(local ? transform.localPosition : transform.position);
            case Kind.Rotate: return Floats(local ? transform.localEulerAngles : transform.eulerAngles);
            case Kind.Scale: return Floats(transform.localScale);
            // Only Renderer material colours fade here. The real iTween's FadeTo also fades
            // GUITexture, GUIText and Light colours.
            case Kind.Fade: return Array.ConvertAll(renderers, r => r.material.color.a);
            default: return new[] { source.volume };
        }
    }

    void Write(float[] v)
    {
        switch (kind)
        {
            case Kind.Move:
                if (local) transform.localPosition = Vector(v); else transform.position = Vector(v);
                break;
            case Kind.Rotate:
                if (local) transform.localEulerAngles = Vector(v); else transform.eulerAngles = Vector(v);
                break;
            case Kind.Scale:
                transform.localScale = Vector(v);
                break;
            case Kind.Fade:
                for (int i = 0; i < renderers.Length; i++)
                {
                    Color c = renderers[i].material.color;
                    c.a = v[i];
                    renderers[i].material.color = c;
                }
                break;
            default:
                source.volume = v[0];
                break;
        }
    }

    // The end values the args name; "amount" (the By forms) adds to a position, multiplies a scale.
    float[] Goal(float[] now)
    {
        switch (kind)
        {
            case Kind.Move:
                return args["amount"] is Vector3 by ? Floats(Vector(now) + by) : Floats((Vector3)args["position"]);
            case Kind.Rotate:
                return Floats((Vector3)args["rotation"]);
            case Kind.Scale:
                if (args["amount"] is Vector3 times)
                    return new[] { now[0] * times.x, now[1] * times.y, now[2] * times.z };
                return Floats((Vector3)args["scale"]);
            case Kind.Fade:
                float alpha = Number(args["alpha"], 0f);
                return Array.ConvertAll(now, a => alpha);
            default:
                // Only volume is tweened here. The real iTween's AudioTo also tweens pitch and can
                // take another AudioSource from its args.
                return new[] { Number(args["volume"], 1f) };
        }
    }

    static float Number(object value, float otherwise) { return value == null ? otherwise : Convert.ToSingle(value); }
    static float[] Floats(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    static Vector3 Vector(float[] v) { return new Vector3(v[0], v[1], v[2]); }
}
