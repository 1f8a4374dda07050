// A plain stand-in for the Unity engine, not the engine: vectors, rotations and random numbers.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Vector3(float x, float y) : this(x, y, 0) { }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    /// <summary>
    /// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an index
    /// outside 0 to 2.
    /// </summary>
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => (float)Math.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-6f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    const float Deg = (float)(180 / Math.PI);

    static Quaternion AngleAxis(float angle, float ax, float ay, float az)
    {
        float s = (float)Math.Sin(angle / Deg / 2);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(angle / Deg / 2));
    }

    // The engine's order: about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public Vector3 eulerAngles
    {
        get
        {
            double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
            double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
            double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
        }
    }

    static float Wrap(double radians) => (float)((radians * Deg % 360 + 360) % 360);

    // With the world's up: a turn about y, then a tilt about x, no roll.
    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 f = forward.normalized;
        return f.magnitude == 0 ? identity : Euler((float)-Math.Asin(f.y) * Deg, (float)Math.Atan2(f.x, f.z) * Deg, 0);
    }

    /// <summary>
    /// Lerp is spherical interpolation in this stub, unlike Unity, whose Lerp interpolates linearly
    /// and then normalizes, so midpoints differ slightly.
    /// </summary>
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Slerp(a, b, t);

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
        double angle = Math.Acos(Math.Min(dot * sign, 1)), sin = Math.Sin(angle);
        if (sin < 1e-4)
        {
            return b;
        }
        float wa = (float)(Math.Sin((1 - t) * angle) / sin), wb = sign * (float)(Math.Sin(t * angle) / sin);
        return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        Vector3 c = Vector3.Cross(u, v);
        return v + 2 * q.w * c + 2 * Vector3.Cross(u, c);
    }
}

public static class Random
{
    static System.Random generator = new System.Random();

    // As in the engine: the int form leaves max out, the float form takes both ends.
    public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
}
