// Stand-in for UnityEngine.Mathf: float math helpers with Unity's semantics.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Tan(float f) => MathF.Tan(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);

        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;

        // Unity rounds half to even, as System.Math.Round does.
        public static float Round(float f) => MathF.Round(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Clamp(float value, float min, float max) => value < min ? min : (value > max ? max : value);
        public static int Clamp(int value, int min, int max) => value < min ? min : (value > max ? max : value);
        public static float Clamp01(float value) => value < 0f ? 0f : (value > 1f ? 1f : value);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        // Where value lies between a and b, as a fraction in 0..1 (0 when a and b are the same).
        public static float InverseLerp(float a, float b, float value) => a == b ? 0f : Clamp01((value - a) / (b - a));

        // One step of at most maxDelta from current toward target, ending on it.
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            float gap = target - current;
            if (Abs(gap) <= maxDelta) return target;
            return gap >= 0f ? current + maxDelta : current - maxDelta;
        }

        // The turn in degrees from current to target, the short way round: in (-180, 180].
        public static float DeltaAngle(float current, float target)
        {
            float turn = (target - current) % 360f;
            if (turn > 180f) return turn - 360f;
            if (turn <= -180f) return turn + 360f;
            return turn;
        }

        // Eases current toward target as a critically damped spring that settles in about smoothTime seconds:
        // the offset x from the target follows x(t) = (x0 + (v0 + k x0) t) e^(-kt) with k = 2 / smoothTime,
        // stepped exactly over this frame; velocity carries the spring's speed from one call to the next.
        // A step that would pass the target stops on it.
        public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
        {
            float k = 2f / Max(0.0001f, smoothTime), dt = Time.deltaTime;
            float offset = current - target, pull = velocity + k * offset;
            float fade = MathF.Exp(-k * dt);
            float next = target + (offset + pull * dt) * fade;
            velocity = (velocity - k * pull * dt) * fade;
            if (target > current ? next > target : next <= target) { velocity = 0f; return target; }
            return next;
        }
    }
}
