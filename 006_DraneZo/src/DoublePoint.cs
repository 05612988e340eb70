/*
 * A mutable point with double coordinates that compares by value: Equals matches on identical x
 * and y, and GetHashCode hashes a formatted string of both, so equal points hash alike.
 */
#nullable enable

internal sealed class DoublePoint
{
    public static DoublePoint MinValue = new DoublePoint(double.MinValue, double.MinValue);

    public DoublePoint(double x, double y)
    {
        SetX(x);
        SetY(y);
    }

    public double GetX()
    {
        return this.x;
    }

    public void SetX(double value)
    {
        this.x = value;
    }

    public double GetY()
    {
        return this.y;
    }

    public void SetY(double value)
    {
        this.y = value;
    }

    public override bool Equals(object? obj)
    {
        DoublePoint? other = obj as DoublePoint;
        if (other == null)
        {
            return false;
        }
        // The comparison uses exact ==, so points that differ by any rounding error are unequal.
        return object.ReferenceEquals(this, other) || (other.x == this.x && other.y == this.y);
    }

    public override int GetHashCode()
    {
        return string.Format(StringTable5.Lookup(-844750345), this.x, this.y).GetHashCode();
    }

    private double x;

    private double y;
}
