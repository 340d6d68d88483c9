// Stand-in for the LeanTween tween library: only the calls the game makes. Each tween moves one
// property from its value when the tween starts (after its delay) to the target over its time, in
// scaled time, driven by the Update of a runner object named "~LeanTween".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType {
    linear,
    easeOutSine
}

/// <summary>
/// One tween. Values are kept as Vector3; a single-value tween uses x.
/// </summary>
public class LTDescr {
    internal GameObject gameObject;
    internal System.Func<Vector3> get;
    internal System.Action<Vector3> set;
    internal Vector3 from;
    internal Vector3 to;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal bool pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal System.Action onComplete;

    public LTDescr setDelay(float delay) {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease) {
        this.ease = ease;
        return this;
    }

    /// <summary>
    /// Goes to the target and back, forever, until cancelled.
    /// </summary>
    public LTDescr setLoopPingPong() {
        pingPong = true;
        return this;
    }

    public LTDescr setOnComplete(System.Action onComplete) {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>
    /// Advances the tween by dt seconds; true when it has ended.
    /// </summary>
    internal bool Step(float dt) {
        if (delay > 0f) {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started) {
            from = get();
            started = true;
        }
        passed += dt;

        float t;
        bool done = false;
        if (pingPong && time > 0f) {
            t = passed / time % 2f;
            if (t > 1f) t = 2f - t;
        } else if (time > 0f && passed < time) {
            t = passed / time;
        } else {
            t = 1f;
            done = !pingPong;
        }
        if (ease == LeanTweenType.easeOutSine) t = Mathf.Sin(t * Mathf.PI / 2f);
        set(from + (to - from) * t);
        return done;
    }
}

public static class LeanTween {
    static LeanTweenRunner runner;

    public static LTDescr alpha(RectTransform rectTransform, float to, float time) {
        Graphic graphic = rectTransform.GetComponent<Graphic>();
        return Add(rectTransform.gameObject, new Vector3(to, 0f, 0f), time,
            () => new Vector3(graphic.color.a, 0f, 0f),
            v => graphic.color = WithAlpha(graphic.color, v.x));
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time) {
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        return Add(gameObject, new Vector3(to, 0f, 0f), time,
            () => new Vector3(renderer.color.a, 0f, 0f),
            v => renderer.color = WithAlpha(renderer.color, v.x));
    }

    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) {
        Text text = rectTransform.GetComponent<Text>();
        return Add(rectTransform.gameObject, new Vector3(to, 0f, 0f), time,
            () => new Vector3(text.color.a, 0f, 0f),
            v => text.color = WithAlpha(text.color, v.x));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
        Transform transform = gameObject.transform;
        return Add(gameObject, to, time,
            () => transform.localScale,
            v => transform.localScale = v);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) {
        Transform transform = gameObject.transform;
        return Add(gameObject, new Vector3(to, 0f, 0f), time,
            () => new Vector3(transform.localPosition.x, 0f, 0f),
            v => transform.localPosition = new Vector3(v.x, transform.localPosition.y, transform.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) {
        Transform transform = gameObject.transform;
        return Add(gameObject, new Vector3(to, 0f, 0f), time,
            () => new Vector3(transform.localPosition.y, 0f, 0f),
            v => transform.localPosition = new Vector3(transform.localPosition.x, v.x, transform.localPosition.z));
    }

    /// <summary>
    /// Drops the tweens of gameObject without completing them.
    /// </summary>
    public static void cancel(GameObject gameObject) {
        if (runner == null) return;
        runner.tweens.RemoveAll(tween => tween.gameObject == gameObject);
    }

    static Color WithAlpha(Color color, float a) {
        return new Color(color.r, color.g, color.b, a);
    }

    static LTDescr Add(GameObject gameObject, Vector3 to, float time, System.Func<Vector3> get, System.Action<Vector3> set) {
        // A scene load destroys the runner, and its tweens with it.
        if (runner == null) {
            runner = new GameObject("~LeanTween").AddComponent<LeanTweenRunner>();
        }
        LTDescr tween = new LTDescr();
        tween.gameObject = gameObject;
        tween.to = to;
        tween.time = time;
        tween.get = get;
        tween.set = set;
        runner.tweens.Add(tween);
        return tween;
    }
}

/// <summary>
/// Moves the tweens each frame.
/// </summary>
public class LeanTweenRunner : MonoBehaviour {
    internal readonly List<LTDescr> tweens = new List<LTDescr>();

    void Update() {
        foreach (LTDescr tween in tweens.ToArray()) {
            // An earlier tween's onComplete may have cancelled this one.
            if (!tweens.Contains(tween)) continue;
            if (tween.gameObject == null) {
                tweens.Remove(tween);
                continue;
            }
            if (tween.Step(Time.deltaTime)) {
                tweens.Remove(tween);
                if (tween.onComplete != null) tween.onComplete();
            }
        }
    }
}
