// Replacement for the DOTween library (DG.Tweening), written for this project: the shortcut
// extensions (DOMove, DOScale, DOColor, shakes, paths, ...) that the game's scripts call. Each
// reads its start value when it first plays.
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> setup) =>
            DOTween.Add(new Tweener { target = target, duration = duration, setup = setup });

        // At p == 1 the end value is set exactly.
        static float L(float a, float b, float p) => p == 1 ? b : a + (b - a) * p;
        static Vector3 L(Vector3 a, Vector3 b, float p) => p == 1 ? b : a + (b - a) * p;
        static Color L(Color a, Color b, float p) => p == 1 ? b : Color.LerpUnclamped(a, b, p);
        static float Snap(float v, bool snap) => snap ? (float)Math.Round(v) : v;
        static Vector3 Snap(Vector3 v, bool snap) => snap ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                Vector3 s = t.position;
                return p => t.position = Snap(L(s, endValue, p), snapping);
            });

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                return p => t.localPosition = Snap(L(s, endValue, p), snapping);
            });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                float s = t.localPosition.x;
                return p =>
                {
                    Vector3 v = t.localPosition;
                    v.x = Snap(L(s, endValue, p), snapping);
                    t.localPosition = v;
                };
            });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                float s = t.localPosition.y;
                return p =>
                {
                    Vector3 v = t.localPosition;
                    v.y = Snap(L(s, endValue, p), snapping);
                    t.localPosition = v;
                };
            });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return p => t.localScale = L(s, endValue, p);
            });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            To(t, duration, () =>
            {
                float s = t.localScale.x;
                return p =>
                {
                    Vector3 v = t.localScale;
                    v.x = L(s, endValue, p);
                    t.localScale = v;
                };
            });

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            To(t, duration, () =>
            {
                float s = t.localScale.y;
                return p =>
                {
                    Vector3 v = t.localScale;
                    v.y = L(s, endValue, p);
                    t.localScale = v;
                };
            });

        /// <summary>FastBeyond360 goes from the start euler angles straight to the end ones (0 to 360 is
        /// a full turn); Fast takes the shortest way on each axis; the Add modes add the end value.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, duration, () =>
            {
                Quaternion q = t.localRotation;
                Vector3 s = t.localEulerAngles, e = endValue;
                if (mode == RotateMode.Fast) e = s + new Vector3(Delta(s.x, e.x), Delta(s.y, e.y), Delta(s.z, e.z));
                return p => t.localRotation =
                    mode == RotateMode.LocalAxisAdd ? q * Quaternion.Euler(endValue * p) :
                    mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(endValue * p) * q :
                    Quaternion.Euler(L(s, e, p));
            });

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return d;
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);

        /// <summary>Shakes the local position in x and y around its start, ending exactly there.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            To(t, duration, () =>
            {
                Vector3 s = t.localPosition;
                Vector3[] path = ShakePath(duration, strength, vibrato, randomness, fadeOut, false);
                return p => t.localPosition = Snap(s + Sample(path, p), snapping);
            });

        /// <summary>Shakes the camera's local rotation (all three axes) around its start, ending exactly there.</summary>
        public static Tweener DOShakeRotation(this Camera camera, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            To(camera, duration, () =>
            {
                Transform t = camera.transform;
                Quaternion s = t.localRotation;
                Vector3[] path = ShakePath(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut, true);
                return p => t.localRotation = p <= 0 || p >= 1 ? s : s * Quaternion.Euler(Sample(path, p));
            });

        /// <summary>Offsets from the start: zero at both ends, vibrato points a second between,
        /// shrinking to nothing when fadeOut. Made with UnityEngine.Random when the shake starts.</summary>
        static Vector3[] ShakePath(float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut, bool allAxes)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var path = new Vector3[n + 1];
            float angle = Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                Vector3 dir;
                if (allAxes)
                {
                    do
                    {
                        dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                    }
                    while (dir.sqrMagnitude < 0.01f);
                    dir /= dir.magnitude;
                }
                else
                {
                    // Each shake swings roughly opposite the last one, within the randomness.
                    if (i > 1) angle += 180 + Random.Range(-randomness, randomness);
                    dir = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
                }
                path[i] = Vector3.Scale(dir, strength) * (fadeOut ? 1 - (float)i / n : 1);
            }
            return path;
        }

        static Vector3 Sample(Vector3[] path, float p)
        {
            if (p <= 0 || p >= 1) return Vector3.zero;
            int n = path.Length - 1;
            float x = p * n;
            int i = Math.Min((int)x, n - 1);
            return Vector3.LerpUnclamped(path[i], path[i + 1], x - i);
        }

        /// <summary>From the current local position through the waypoints, an equal share of the time
        /// for each leg; CatmullRom makes a smooth curve through them.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D) =>
            To(t, duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = t.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
                // Short and long legs take the same time here, unlike DOTween, which moves along
                // the whole path at constant speed; pathMode is ignored.
                return p => t.localPosition = PathPoint(points, p, pathType == PathType.CatmullRom);
            });

        static Vector3 PathPoint(Vector3[] pts, float p, bool curve)
        {
            int n = pts.Length - 1;
            if (n == 0 || p <= 0) return pts[0];
            if (p >= 1) return pts[n];
            float x = p * n;
            int i = Math.Min((int)x, n - 1);
            float u = x - i;
            Vector3 p1 = pts[i], p2 = pts[i + 1];
            if (!curve) return Vector3.LerpUnclamped(p1, p2, u);
            // The missing outer control points mirror the neighbouring point.
            Vector3 p0 = i > 0 ? pts[i - 1] : 2 * p1 - p2;
            Vector3 p3 = i + 2 <= n ? pts[i + 2] : 2 * p2 - p1;
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                float s = t.anchoredPosition.x;
                return p => t.anchoredPosition = new Vector2(Snap(L(s, endValue, p), snapping), t.anchoredPosition.y);
            });

        /// <summary>For Image and Text.</summary>
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            To(g, duration, () =>
            {
                Color s = g.color;
                return p => g.color = L(s, endValue, p);
            });

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            To(r, duration, () =>
            {
                Color s = r.color;
                return p => r.color = L(s, endValue, p);
            });

        public static Tweener DOFade(this Image g, float endValue, float duration) =>
            To(g, duration, () =>
            {
                float s = g.color.a;
                return p =>
                {
                    Color c = g.color;
                    c.a = L(s, endValue, p);
                    g.color = c;
                };
            });

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            To(r, duration, () =>
            {
                float s = r.color.a;
                return p =>
                {
                    Color c = r.color;
                    c.a = L(s, endValue, p);
                    r.color = c;
                };
            });

        public static Tweener DOFloat(this Material m, float endValue, string property, float duration) =>
            To(m, duration, () =>
            {
                // A property the material lacks is not checked here, unlike DOTween, which logs it
                // and makes no tween.
                float s = m.GetFloat(property);
                return p => m.SetFloat(property, L(s, endValue, p));
            });
    }
}
