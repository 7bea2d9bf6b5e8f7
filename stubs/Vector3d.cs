// Stand-in for the double-precision Vector3d and Mathd helpers that VelvaniaSensor's flight model
// calls, with real math.
using System;

public struct Vector3d
{
    public double x;
    public double y;
    public double z;

    public Vector3d(double x, double y, double z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3d zero { get { return new Vector3d(0.0, 0.0, 0.0); } }

    public static double Magnitude(Vector3d v)
    {
        return Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    }

    public void Normalize()
    {
        double m = Magnitude(this);
        if (m > 1E-05)
        {
            x /= m;
            y /= m;
            z /= m;
        }
        else
        {
            this = zero;
        }
    }

    public static Vector3d operator -(Vector3d v)
    {
        return new Vector3d(-v.x, -v.y, -v.z);
    }

    public static Vector3d Cross(Vector3d a, Vector3d b)
    {
        return new Vector3d(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
}

public static class Mathd
{
    public static double Sqrt(double d) { return Math.Sqrt(d); }

    public static double Abs(double d) { return Math.Abs(d); }

    public static double Atan(double d) { return Math.Atan(d); }

    public static double Cos(double d) { return Math.Cos(d); }

    /// <summary>
    /// Returns null here, where Vectrosity sets up and returns the camera that draws its lines.
    /// </summary>
    public static double Sin(double d) { return Math.Sin(d); }
}
