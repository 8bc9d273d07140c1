// Stand-in for the LeanTween tween library (LeanTween, LTDescr): plain, called members only, run on the
// Unity stand-in's frame loop (EngineLoop.OnFrame, EngineLoop.FrameStep seconds a frame), linear easing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts, pauses and cancels tweens. All tweens advance once per simulated frame.
/// </summary>
public class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static int lastId;

    static LeanTween()
    {
        EngineLoop.OnFrame += Tick;
    }

    /// <summary>
    /// Tweens a float from one value to another; the value reaches setOnUpdate.
    /// </summary>
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.begin = () => r => d.onUpdateFloat?.Invoke(from + (to - from) * r);
        return d;
    }

    /// <summary>
    /// Tweens the object's local scale to the given scale.
    /// </summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.begin = () =>
        {
            Vector3 from = gameObject.transform.localScale;
            return r => gameObject.transform.localScale = Vector3.Lerp(from, to, r);
        };
        return d;
    }

    /// <summary>
    /// Tweens a RectTransform's sizeDelta to the given size.
    /// </summary>
    public static LTDescr size(RectTransform rectTrans, Vector2 to, float time)
    {
        LTDescr d = Add(rectTrans.gameObject, time);
        d.begin = () =>
        {
            Vector2 from = rectTrans.sizeDelta;
            return r => rectTrans.sizeDelta = Vector2.Lerp(from, to, r);
        };
        return d;
    }

    /// <summary>
    /// Tweens the object's world position to the given position.
    /// </summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.begin = () =>
        {
            Vector3 from = gameObject.transform.position;
            return r => gameObject.transform.position = Vector3.Lerp(from, to, r);
        };
        return d;
    }

    /// <summary>
    /// Rotates the object by add degrees around its local axis over the time.
    /// </summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = Add(gameObject, time);
        d.begin = () =>
        {
            float applied = 0f;
            return r =>
            {
                gameObject.transform.Rotate(axis, add * r - applied);
                applied = add * r;
            };
        };
        return d;
    }

    /// <summary>
    /// Stops every tween on the object; their completion callbacks do not run.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d => d.gameObject == gameObject);
    }

    /// <summary>
    /// Holds the tween with the id where it is.
    /// </summary>
    public static void pause(int uniqueId)
    {
        LTDescr d = tweens.Find(t => t.id == uniqueId);
        if (d != null)
        {
            d.paused = true;
        }
    }

    /// <summary>
    /// Lets a paused tween with the id go on.
    /// </summary>
    public static void resume(int uniqueId)
    {
        LTDescr d = tweens.Find(t => t.id == uniqueId);
        if (d != null)
        {
            d.paused = false;
        }
    }

    private static LTDescr Add(GameObject gameObject, float time)
    {
        LTDescr d = new LTDescr(++lastId, gameObject, time);
        tweens.Add(d);
        return d;
    }

    /// <summary>
    /// Advances every running tween by one frame; tweens whose object is gone are dropped.
    /// </summary>
    private static void Tick()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d))
            {
                continue;
            }
            if (!d.gameObject)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.paused)
            {
                continue;
            }
            d.passed += EngineLoop.FrameStep;
            if (d.passed < d.delay - 1e-6)
            {
                continue;
            }
            if (d.apply == null)
            {
                d.apply = d.begin();
            }
            double ratio = d.time <= 0f ? 1.0 : (d.passed - d.delay) / d.time;
            if (ratio < 1.0 - 1e-6)
            {
                d.apply((float)ratio);
                continue;
            }
            d.apply(1f);
            if (d.loopCount < 0 || d.loopCount > 1)
            {
                if (d.loopCount > 1)
                {
                    d.loopCount--;
                }
                d.passed = 0.0;
                d.delay = 0f;
                continue;
            }
            tweens.Remove(d);
            d.onComplete?.Invoke(null);
        }
    }
}

/// <summary>
/// One tween: its id and the settings chained onto it.
/// </summary>
public class LTDescr
{
    internal readonly GameObject gameObject;
    internal readonly float time;
    internal float delay;
    internal double passed;
    internal int loopCount = 1;
    internal bool paused;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action<float> onUpdateFloat;
    internal Action<object> onComplete;

    /// <summary>
    /// The tween's unique id, for pause and resume.
    /// </summary>
    public int id { get; private set; }

    internal LTDescr(int id, GameObject gameObject, float time)
    {
        this.id = id;
        this.gameObject = gameObject;
        this.time = time;
    }

    /// <summary>
    /// Receives the tweened value each frame (LeanTween.value).
    /// </summary>
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    /// <summary>
    /// Runs once when the tween has ended (after its last repeat); its argument is null (no parameter was set).
    /// </summary>
    public LTDescr setOnComplete(Action<object> onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>
    /// Waits that many seconds before the tween starts.
    /// </summary>
    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>
    /// Plays the tween that many times, restarting from its start; a negative count repeats for ever.
    /// </summary>
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        return this;
    }
}
