// Stand-in for EZ GUI (EZAnimation tweens and their pump), written from this game's calls for the console Player.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class EZAnimation
{
    public enum ANIM_MODE { By, To, FromTo, Once }

    public delegate void CompletionDelegate(EZAnimation anim);
    public delegate float Interpolator(float time, float start, float delta, float duration);

    public bool pingPong = true;

    protected ANIM_MODE mode;
    protected Interpolator interpolator;
    protected float duration, delay, startTime;
    protected CompletionDelegate startDelegate, completedDelegate;
    protected UnityEngine.Object owner;
    string sceneName;
    bool running, waitDone;

    public bool Running
    {
        get { return running; }
    }

    public UnityEngine.Object Subject
    {
        get { return owner; }
    }

    protected void Begin(UnityEngine.Object subject, ANIM_MODE m, Interpolator interp, float dur, float dly, CompletionDelegate startDel, CompletionDelegate del)
    {
        owner = subject;
        mode = m;
        interpolator = interp ?? linear;
        duration = dur < 0f ? -dur : dur;
        delay = dly < 0f ? 0f : dly;
        startDelegate = startDel;
        completedDelegate = del;
        startTime = Time.realtimeSinceStartup;
        sceneName = SceneManager.GetActiveScene().name;
        running = true;
        waitDone = delay <= 0f;
        if (waitDone)
        {
            CaptureStart();
        }
        if (mode == ANIM_MODE.Once && duration <= 0f && delay <= 0f)
        {
            ApplyEnd();
        }
        EZAnimator.Add(this);
    }

    // Start value is read when the delay ends (at once without a delay).
    protected virtual void CaptureStart()
    {
    }

    protected abstract void Step(float time);

    protected abstract void ApplyEnd();

    internal void Tick(float now, string scene)
    {
        if (!running)
        {
            return;
        }
        if (owner == null || scene != sceneName)
        {
            Cancel();
            return;
        }
        float t = now - startTime - delay;
        if (t < 0f)
        {
            return;
        }
        if (!waitDone)
        {
            waitDone = true;
            CaptureStart();
            if (startDelegate != null)
            {
                startDelegate(this);
                if (!running)
                {
                    return;
                }
            }
        }
        if (t >= duration)
        {
            End();
            return;
        }
        Step(t);
    }

    public void End()
    {
        if (!running)
        {
            return;
        }
        Cancel();
        if (owner != null)
        {
            if (!waitDone)
            {
                waitDone = true;
                CaptureStart();
            }
            ApplyEnd();
        }
        if (completedDelegate != null)
        {
            completedDelegate(this);
        }
    }

    public virtual void Stop()
    {
        if (!running)
        {
            return;
        }
        Cancel();
        if (completedDelegate != null)
        {
            completedDelegate(this);
        }
    }

    // Removes the animation without calling anything (scene load, destroyed subject).
    public void Cancel()
    {
        running = false;
        EZAnimator.Remove(this);
    }

    protected float Interp(float t, float s, float e)
    {
        return interpolator(t, s, e - s, duration);
    }

    protected Vector3 Interp(float t, Vector3 s, Vector3 e)
    {
        return new Vector3(Interp(t, s.x, e.x), Interp(t, s.y, e.y), Interp(t, s.z, e.z));
    }

    protected static Vector3 Add(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Stops a running animation of type T on the same subject (FadeSprite/FadeAudio replace the old one).
    protected static void StopOld<T>(UnityEngine.Object subject, ANIM_MODE newMode) where T : EZAnimation
    {
        foreach (EZAnimation a in EZAnimator.Snapshot())
        {
            if (a is T && a.running && (object)a.owner == (object)subject)
            {
                if (newMode == ANIM_MODE.By)
                {
                    a.End();
                }
                else
                {
                    a.Stop();
                }
            }
        }
    }

    public static float linear(float time, float start, float delta, float duration)
    {
        if (duration <= 0f)
        {
            return start + delta;
        }
        return start + delta * (time / duration);
    }

    public static float spring(float time, float start, float delta, float duration)
    {
        if (duration <= 0f)
        {
            return start + delta;
        }
        float t = time / duration;
        if (t > 1f)
        {
            t = 1f;
        }
        t = (System.MathF.Sin(t * System.MathF.PI * (0.2f + 2.5f * t * t * t)) * System.MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
        return start + delta * t;
    }

    public static float elasticOut(float time, float start, float delta, float duration)
    {
        if (time <= 0f)
        {
            return start;
        }
        if (duration <= 0f || time >= duration)
        {
            return start + delta;
        }
        float t = time / duration;
        float p = 0.3f;
        float s = p / 4f;
        return delta * System.MathF.Pow(2f, -10f * t) * System.MathF.Sin((t - s) * (2f * System.MathF.PI) / p) + delta + start;
    }

    public static float bounceOut(float time, float start, float delta, float duration)
    {
        if (duration <= 0f || time >= duration)
        {
            return start + delta;
        }
        float t = time / duration;
        if (t < 1f / 2.75f)
        {
            return delta * (7.5625f * t * t) + start;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return delta * (7.5625f * t * t + 0.75f) + start;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return delta * (7.5625f * t * t + 0.9375f) + start;
        }
        t -= 2.625f / 2.75f;
        return delta * (7.5625f * t * t + 0.984375f) + start;
    }
}

// Steps every running EZ animation once per frame on unscaled time (hooked into EngineHost.AfterUpdate).
public static class EZAnimator
{
    static readonly List<EZAnimation> anims = new List<EZAnimation>();
    static bool hooked;

    internal static void Add(EZAnimation a)
    {
        if (!hooked)
        {
            hooked = true;
            EngineHost.AfterUpdate += Tick;
        }
        anims.Add(a);
    }

    internal static void Remove(EZAnimation a)
    {
        anims.Remove(a);
    }

    internal static EZAnimation[] Snapshot()
    {
        return anims.ToArray();
    }

    static void Tick()
    {
        if (anims.Count == 0)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        string scene = SceneManager.GetActiveScene().name;
        foreach (EZAnimation a in Snapshot())
        {
            try
            {
                a.Tick(now, scene);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}

// A timed callback on the EZ pump (button state animations, panel transitions).
public class EZDelayedCall : EZAnimation
{
    System.Action action;

    public static EZDelayedCall Do(UnityEngine.Object owner, float seconds, System.Action action)
    {
        EZDelayedCall c = new EZDelayedCall();
        c.action = action;
        c.Begin(owner, ANIM_MODE.To, null, seconds, 0f, null, null);
        return c;
    }

    protected override void Step(float time)
    {
    }

    protected override void ApplyEnd()
    {
        if (action != null)
        {
            action();
        }
    }
}

// The three transform tweens share their steps; each drives one property of the subject's transform.
public abstract class TransformAnimation : EZAnimation
{
    protected Transform subject;
    Vector3 start, end, dest;

    protected abstract Vector3 Value { get; set; }

    protected static T Start<T>(T a, GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del) where T : TransformAnimation
    {
        a.subject = sub.transform;
        a.dest = dest;
        a.Begin(sub, mode, interp, dur, delay, startDel, del);
        return a;
    }

    protected override void CaptureStart()
    {
        start = Value;
        end = mode == ANIM_MODE.By ? Add(start, dest) : dest;
    }

    protected override void Step(float time)
    {
        Value = Interp(time, start, end);
    }

    protected override void ApplyEnd()
    {
        Value = end;
    }
}

public class AnimatePosition : TransformAnimation
{
    public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        return Start(new AnimatePosition(), sub, mode, dest, interp, dur, delay, startDel, del);
    }

    protected override Vector3 Value
    {
        get { return subject.localPosition; }
        set { subject.localPosition = value; }
    }
}

public class AnimateScale : TransformAnimation
{
    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        return Start(new AnimateScale(), sub, mode, dest, interp, dur, delay, startDel, del);
    }

    public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay)
    {
        return Do(sub, mode, dest, interp, dur, delay, null, null);
    }

    protected override Vector3 Value
    {
        get { return subject.localScale; }
        set { subject.localScale = value; }
    }
}

public class AnimateRotation : TransformAnimation
{
    public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        return Start(new AnimateRotation(), sub, mode, dest, interp, dur, delay, startDel, del);
    }

    public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay)
    {
        return Do(sub, mode, dest, interp, dur, delay, null, null);
    }

    protected override Vector3 Value
    {
        get { return subject.localEulerAngles; }
        set { subject.localEulerAngles = value; }
    }
}

public class FadeSprite : EZAnimation
{
    SpriteRoot subject;
    Color start, end, dest;
    bool fixedStart;

    public static FadeSprite Do(SpriteRoot sprt, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        StopOld<FadeSprite>(sprt, mode);
        FadeSprite a = new FadeSprite();
        a.subject = sprt;
        a.fixedStart = true;
        a.start = begin;
        a.dest = dest;
        a.Begin(sprt, mode, interp, dur, delay, startDel, del);
        return a;
    }

    public static FadeSprite Do(SpriteRoot sprt, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        StopOld<FadeSprite>(sprt, mode);
        FadeSprite a = new FadeSprite();
        a.subject = sprt;
        a.dest = dest;
        a.Begin(sprt, mode, interp, dur, delay, startDel, del);
        return a;
    }

    public static FadeSprite Do(SpriteRoot sprt, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay)
    {
        return Do(sprt, mode, dest, interp, dur, delay, null, null);
    }

    // No duration given: the colour is set at once.
    public static FadeSprite Do(SpriteRoot sprt, ANIM_MODE mode, Color dest)
    {
        return Do(sprt, ANIM_MODE.Once, dest, linear, 0f, 0f, null, null);
    }

    protected override void CaptureStart()
    {
        if (!fixedStart)
        {
            start = subject.Color;
        }
        end = mode == ANIM_MODE.By ? new Color(start.r + dest.r, start.g + dest.g, start.b + dest.b, start.a + dest.a) : dest;
    }

    protected override void Step(float time)
    {
        subject.Color = new Color(Interp(time, start.r, end.r), Interp(time, start.g, end.g), Interp(time, start.b, end.b), Interp(time, start.a, end.a));
    }

    protected override void ApplyEnd()
    {
        subject.Color = end;
    }
}

public class FadeAudio : EZAnimation
{
    AudioSource subject;
    float start, end, dest;

    public static FadeAudio Do(AudioSource audio, ANIM_MODE mode, float dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        StopOld<FadeAudio>(audio, mode);
        FadeAudio a = new FadeAudio();
        a.subject = audio;
        a.dest = dest;
        a.Begin(audio, mode, interp, dur, delay, startDel, del);
        return a;
    }

    protected override void CaptureStart()
    {
        start = subject.volume;
        end = mode == ANIM_MODE.By ? start + dest : dest;
    }

    protected override void Step(float time)
    {
        subject.volume = Interp(time, start, end);
    }

    protected override void ApplyEnd()
    {
        subject.volume = end;
    }
}

public static class ColorExtensions
{
    public static Color WithA(this Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }
}
