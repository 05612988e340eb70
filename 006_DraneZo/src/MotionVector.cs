/// <summary>
/// A mutable two-int value type. Equality compares X first and then Y, and both operators delegate
/// to Equals(MotionVector). Equals(object) is false for null or any non-MotionVector. GetHashCode
/// multiplies X by 397 before the XOR with Y, so (1, 2) hashes to 397 ^ 2 = 399. CreateZero yields
/// the same value as default. Being a struct, a value returned by a getter is a copy, and calling
/// SetX on it does not change the stored vector.
/// </summary>
internal struct MotionVector
{
    private int x;
    private int y;

    public MotionVector(int x, int y) : this()
    {
        SetX(x);
        SetY(y);
    }

    internal int GetX()
    {
        return x;
    }

    internal void SetX(int value)
    {
        x = value;
    }

    internal int GetY()
    {
        return y;
    }

    internal void SetY(int value)
    {
        y = value;
    }

    internal static MotionVector CreateZero()
    {
        MotionVector vector;
        vector = new MotionVector();
        vector.SetX(0);
        vector.SetY(0);
        return vector;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (obj is MotionVector)
        {
            return Equals((MotionVector)obj);
        }
        return false;
    }

    public override int GetHashCode()
    {
        var hash = this.GetX() * 397 ^ this.GetY();
        return hash;
    }

    public bool Equals(MotionVector other)
    {
        if (this.GetX() != other.GetX())
        {
            return false;
        }
        var result = this.GetY() == other.GetY();
        return result;
    }

    public static bool operator ==(MotionVector left, MotionVector right)
    {
        var equal = left.Equals(right);
        return equal;
    }

    public static bool operator !=(MotionVector left, MotionVector right)
    {
        var notEqual = !left.Equals(right);
        return notEqual;
    }
}
