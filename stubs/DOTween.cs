// Stand-in for Demigiant's DOTween (DG.Tweening), which no registry here serves: a small tween engine of its own with the calls
// that the game makes. Tweens advance by Time.deltaTime in the Update of a scene object of their own, as DOTween's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum Ease
{
    Linear,
    OutQuad,
}

public class Tween
{
    protected Func<Action<float>> startup;
    private Action<float> apply;
    private Action onComplete;
    private Ease ease = Ease.OutQuad;
    private bool over;
    internal float duration, elapsed;

    // startup runs at the first step and returns what each step does with the eased progress, from 0 to 1.
    internal Tween(float duration, Func<Action<float>> startup)
    {
        this.duration = duration;
        this.startup = startup;
        DOTween.Driver.tweens.Add(this);
    }

    public Tween SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    // Shakes and moves-by, the only tweens here, always move about where they start.
    public Tween SetRelative(bool isRelative = true) => this;

    public Tween OnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    public void Kill(bool complete = false)
    {
        if (complete) Goto(duration);
        over = true;
    }

    // True once the tween is over: completed or killed.
    internal bool Goto(float time)
    {
        if (over) return true;
        apply ??= startup();
        elapsed = Math.Min(time, duration);
        float t = duration > 0 ? elapsed / duration : 1;
        apply(ease == Ease.Linear ? t : t * (2 - t));
        if (elapsed < duration) return false;
        over = true;
        onComplete?.Invoke();
        return true;
    }
}

// Runs its joined tweens together and completes with the longest.
public class Sequence : Tween
{
    private readonly List<Tween> joined = new();

    internal Sequence() : base(0, null)
    {
        SetEase(Ease.Linear);
        startup = () => t => joined.ForEach(tween => tween.Goto(t * duration));
    }

    public Sequence Join(Tween tween)
    {
        DOTween.Driver.tweens.Remove(tween);
        joined.Add(tween);
        duration = Math.Max(duration, tween.duration);
        return this;
    }
}

public static class DOTween
{
    private static DOTweenComponent driver;

    internal static DOTweenComponent Driver => driver ? driver : driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();

    public static Sequence Sequence() => new();

    public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
        new(duration, () =>
        {
            float start = getter();
            return t => setter(start + (endValue - start) * t);
        });
}

public static class ShortcutExtensions
{
    // A new random offset within strength vibrato times a second, fading out if asked, and back where it started at the end.
    // randomness and snapping are not rendered.
    public static Tween DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
        new(duration, () =>
        {
            Vector3 start = target.localPosition, offset = default;
            int step = -1;
            return t =>
            {
                int now = (int)(t * duration * vibrato);
                if (now != step)
                {
                    step = now;
                    float Random() => System.Random.Shared.NextSingle() * 2 - 1;
                    offset = new Vector3(strength.x * Random(), strength.y * Random(), strength.z * Random());
                }
                target.localPosition = start + offset * (t >= 1 ? 0 : fadeOut ? 1 - t : 1);
            };
        });

    // Adds byValue over duration, step by step, so that moves on one object add up.
    public static Tween DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration) =>
        new(duration, () =>
        {
            Vector3 moved = default;
            return t =>
            {
                target.localPosition += byValue * t - moved;
                moved = byValue * t;
            };
        });
}

public class DOTweenComponent : MonoBehaviour
{
    internal readonly List<Tween> tweens = new();

    private void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.Goto(tween.elapsed + Time.deltaTime)) tweens.Remove(tween);
        }
    }
}
