// Stand-in for the tweening library's settings and shortcut extensions (DG.Tweening): each shortcut
// makes a tween of the target's value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // The amplitude matters to none of the eases here.
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            t.updateType = updateType;
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Stops it where it is, without OnComplete; nothing for null.
        public static void Kill(this Tween t)
        {
            // The library's Kill also takes an optional flag to complete the tween first; this
            // stub has no such flag and always stops the tween where it is.
            if (t != null) t.killed = true;
        }

        public static bool IsPlaying(this Tween t)
        {
            return !t.killed && !t.complete;
        }
    }

    public static class ShortcutExtensions
    {
        // Kills the running tweens made on this target, without OnComplete.
        public static void DOKill(this Component target)
        {
            // This stub returns nothing, whereas the library's DOKill returns how many tweens it
            // killed.
            foreach (Tween t in DOTween.active)
            {
                if (t is Tweener tweener && ReferenceEquals(tweener.target, target)) t.killed = true;
            }
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Tweener.Make(t, duration, () => new[] { t.position.y }, v => { Vector3 p = t.position; p.y = v[0]; t.position = p; }, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Tweener.Make(t, duration, () => new[] { t.localPosition.y }, v => { Vector3 p = t.localPosition; p.y = v[0]; t.localPosition = p; }, endValue);
        }

        // Fast: the shortest way round; FastBeyond360: straight to the angles given, turning past 360.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tw = Tweener.Make(t, duration, () => { Vector3 e = t.eulerAngles; return new[] { e.x, e.y, e.z }; },
                v => t.eulerAngles = new Vector3(v[0], v[1], v[2]), endValue.x, endValue.y, endValue.z);
            tw.shortestAngle = mode == RotateMode.Fast;
            return tw;
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Tweener tw = Tweener.Make(t, duration, () => { Vector3 s = t.localScale; return new[] { s.x, s.y, s.z }; },
                v => t.localScale = new Vector3(v[0], v[1], v[2]));
            tw.punch = new[] { punch.x, punch.y, punch.z };
            tw.vibrato = vibrato;
            tw.elasticity = elasticity;
            return tw.SetEase(Ease.Linear);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Tweener.Make(t, duration, () => new[] { t.localScale.x }, v => { Vector3 s = t.localScale; s.x = v[0]; t.localScale = s; }, endValue);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return Tweener.Make(t, duration, () => new[] { t.anchoredPosition.y }, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v[0]), endValue);
        }

        public static Tweener DOColor(this Image g, Color endValue, float duration)
        {
            return ToColor(g, endValue, duration);
        }

        public static Tweener DOColor(this Text g, Color endValue, float duration)
        {
            return ToColor(g, endValue, duration);
        }

        static Tweener ToColor(Graphic g, Color c, float duration)
        {
            return Tweener.Make(g, duration, () => new[] { g.color.r, g.color.g, g.color.b, g.color.a },
                v => g.color = new Color(v[0], v[1], v[2], v[3]), c.r, c.g, c.b, c.a);
        }

        public static Tweener DOFade(this AudioSource a, float endValue, float duration)
        {
            return Tweener.Make(a, duration, () => new[] { a.volume }, v => a.volume = v[0], endValue);
        }

        // Sets the body's position each step; the physics works out the body's motion from it.
        public static Tweener DOMove(this Rigidbody2D rb, Vector2 endValue, float duration)
        {
            // The library moves the body through Rigidbody2D.MovePosition; this stub assigns
            // rb.position instead, which places the body at once.
            return Tweener.Make(rb, duration, () => new[] { rb.position.x, rb.position.y }, v => rb.position = new Vector2(v[0], v[1]), endValue.x, endValue.y);
        }

        public static Tweener DOMoveY(this Rigidbody2D rb, float endValue, float duration)
        {
            return Tweener.Make(rb, duration, () => new[] { rb.position.y }, v => rb.position = new Vector2(rb.position.x, v[0]), endValue);
        }

        // Tweens a tween's (a sequence's) timeScale; a normal tween itself.
        public static Tweener DOTimeScale(this Tween t, float endValue, float duration)
        {
            return Tweener.Make(null, duration, () => new[] { t.timeScale }, v => t.timeScale = v[0], endValue);
        }
    }
}
