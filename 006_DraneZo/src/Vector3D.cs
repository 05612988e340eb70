/*
 * A mutable struct of three doubles with component-wise equality, a hash built from all three
 * components, and == and != that call Equals.
 */
using System;

internal struct Vector3D
{
    public double X;

    public double Y;

    public double Z;

    public Vector3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    /// <summary>
    /// Origin is a static field without readonly, so code can reassign it.
    /// </summary>
    public static Vector3D Origin = new Vector3D(0d, 0d, 0d);

    public bool Equals(Vector3D other)
    {
        // Components are compared with != and ==, so any NaN component makes a vector unequal to
        // every vector, itself included.
        if (X != other.X || Y != other.Y)
        {
            return false;
        }
        return Z == other.Z;
    }

    public override int GetHashCode()
    {
        // Each component's hash is added to the running value and multiplied by 23 before the next
        // one, so swapping components usually changes the result.
        int hash = (391 + X.GetHashCode()) * 23;
        hash = (hash + Y.GetHashCode()) * 23;
        return hash + Z.GetHashCode();
    }

    public static bool operator ==(Vector3D left, Vector3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Vector3D left, Vector3D right)
    {
        return !left.Equals(right);
    }
}
