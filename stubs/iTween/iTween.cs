// Stand-in for iTween: each tween is an iTween component on its target that moves, scales, rotates or shakes
// the transform over the frames of EngineLoop, then removes itself. Arguments come as iTween.Hash pairs, their
// keys read case-insensitively: time (default 1 s) or speed (units a second), delay, name, looptype (none, loop,
// pingPong), position / scale / rotation (Vector3), amount or x / y / z. Motion is linear (easetype is not read).
// A new tween of the same kind on an object stops the one running there, as iTween does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { MoveTo, MoveBy, ScaleTo, ScaleBy, RotateTo, ShakePosition, ShakeRotation, ShakeScale }
    enum Loop { none, loop, pingPong }

    static readonly List<iTween> tweens = new List<iTween>();

    Kind kind;
    Dictionary<string, object> args;
    string tweenName;
    Loop loop;
    float time;
    float delay;
    float elapsed;
    bool begun;
    bool paused;
    bool stopped;
    bool reversed;
    Vector3 from;
    Vector3 to;
    Vector3 appliedOffset;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, Kind.ScaleBy, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Kind.ShakeScale, args); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in Live())
            if (t.tweenName == name) t.Dispose();
    }

    public static void Pause() { foreach (iTween t in Live()) t.paused = true; }
    public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = true; }
    public static void Resume() { foreach (iTween t in Live()) t.paused = false; }
    public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = false; }

    static List<iTween> Live()
    {
        tweens.RemoveAll(t => t == null);
        return new List<iTween>(tweens);
    }

    static void Launch(GameObject target, Kind kind, Hashtable table)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind) old.Dispose();
        Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in table) args[e.Key.ToString()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.tweenName = args.ContainsKey("name") ? (string)args["name"] : null;
        tween.time = tween.Number("time", 1f);
        tween.delay = tween.Number("delay", 0f);
        tween.loop = args.ContainsKey("looptype") ? (Loop)Enum.Parse(typeof(Loop), args["looptype"].ToString(), true) : Loop.none;
        tweens.Add(tween);
    }

    float Number(string key, float fallback)
    {
        object v;
        return args.TryGetValue(key, out v) ? Convert.ToSingle(v) : fallback;
    }

    // "amount", or the "x" / "y" / "z" parts (0 where not given).
    Vector3 Amount()
    {
        object v;
        if (args.TryGetValue("amount", out v)) return (Vector3)v;
        return new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f));
    }

    void Dispose()
    {
        stopped = true;
        tweens.Remove(this);
        Destroy(this);
    }

    void Begin()
    {
        begun = true;
        switch (kind)
        {
            // Always tweens the world position, even where iTween's islocal key is given; iTween
            // would then tween localPosition.
            case Kind.MoveTo: from = transform.position; to = (Vector3)args["position"]; break;
            case Kind.MoveBy: from = Vector3.zero; to = Amount(); break;
            case Kind.ScaleTo: from = transform.localScale; to = (Vector3)args["scale"]; break;
            case Kind.ScaleBy: from = transform.localScale; to = Vector3.Scale(from, Amount()); break;
            case Kind.RotateTo:
                from = transform.eulerAngles;
                Vector3 target = (Vector3)args["rotation"];
                to = from + new Vector3(DeltaAngle(from.x, target.x), DeltaAngle(from.y, target.y), DeltaAngle(from.z, target.z));
                break;
            case Kind.ShakePosition: from = transform.position; to = Amount(); break;
            case Kind.ShakeRotation: from = transform.eulerAngles; to = Amount(); break;
            case Kind.ShakeScale: from = transform.localScale; to = Amount(); break;
        }
        if (args.ContainsKey("speed")) time = Vector3.Distance(from, to) / Number("speed", 1f);
    }

    static float DeltaAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Update()
    {
        if (paused || stopped) return;
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
        }
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(reversed ? 1f - t : t);
        if (t < 1f) return;
        // Removes itself without calling any oncomplete, onstart or onupdate callback named in the
        // arguments, which iTween would invoke.
        if (loop == Loop.none) { Dispose(); return; }
        elapsed = 0f;
        if (loop == Loop.pingPong) reversed = !reversed;
        else Apply(0f);
    }

    void Apply(float t)
    {
        switch (kind)
        {
            case Kind.MoveTo: transform.position = Vector3.Lerp(from, to, t); break;
            case Kind.MoveBy:
                Vector3 offset = to * t;
                transform.Translate(offset - appliedOffset, Space.Self);
                appliedOffset = offset;
                break;
            case Kind.ScaleTo:
            case Kind.ScaleBy: transform.localScale = Vector3.Lerp(from, to, t); break;
            case Kind.RotateTo: transform.eulerAngles = Vector3.Lerp(from, to, t); break;
            case Kind.ShakePosition: transform.position = from + Shake(t); break;
            case Kind.ShakeRotation: transform.eulerAngles = from + Shake(t); break;
            case Kind.ShakeScale: transform.localScale = from + Shake(t); break;
        }
    }

    // A random offset within +-amount on each axis, fading to none as the shake ends.
    Vector3 Shake(float t)
    {
        if (t >= 1f) return Vector3.zero;
        float fade = 1f - t;
        return new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * fade;
    }
}
