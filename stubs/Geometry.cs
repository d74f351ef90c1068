// Host stand-in: the host's managed geometry layer (NordaRia.Geometry) that this assembly uses but
// does not hold: points, transforms, point lists and curves, with the members that are called.
using System;
using System.Collections.Generic;

namespace NordaRia.Geometry
{
    [Serializable]
    public struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);

        public double DistanceTo(Point3d other)
        {
            double dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public bool Equals(Point3d other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is Point3d p && Equals(p);
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 7 ^ Z.GetHashCode() * 13;
        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }

    /// <summary>An affine transform, kept as a translation (the only transform a drag makes here).</summary>
    [Serializable]
    public struct Matrix3d
    {
        private double m_dx, m_dy, m_dz;
        public static Matrix3d Identity => new Matrix3d();
        public static Matrix3d Displacement(Point3d from, Point3d to)
            => new Matrix3d { m_dx = to.X - from.X, m_dy = to.Y - from.Y, m_dz = to.Z - from.Z };
        internal Point3d Apply(Point3d p) => new Point3d(p.X + m_dx, p.Y + m_dy, p.Z + m_dz);
    }

    public sealed class Point3dCollection : List<Point3d>
    {
        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) : base(points) { }
    }

    public abstract class Curve3d { }
}

namespace NordaRia.GraphicsInterface
{
    /// <summary>The drawing context of a viewport, over the host's native one.</summary>
    public class ViewportDraw : NordaRia.Runtime.RXObject
    {
        internal sealed class State { }
        internal ViewportDraw(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}

namespace NordaRia.GraphicsSystem
{
    /// <summary>The host's graphics system manager of a document.</summary>
    public sealed class Manager : NordaRia.Runtime.DisposableWrapper
    {
        internal Manager(IntPtr unmanagedPointer) : base(unmanagedPointer, false) { }
    }
}
