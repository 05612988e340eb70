/// <summary>
/// Wraps an int ordinal and compares instances by that value. The hash code is the ordinal itself,
/// so equal instances hash alike, and a scaled ratio is derived from it.
/// </summary>
internal sealed class OrdinalValue
{
    private int ordinal;

    public OrdinalValue(int value)
    {
        this.ordinal = value;
    }

    public bool EqualsOrdinal(OrdinalValue other)
    {
        if ((other == null))
        {
            return false;
        }

        if ((this == other))
        {
            return true;
        }

        return (other.ordinal == this.ordinal);
    }

    public override bool Equals(object obj)
    {
        if ((obj == null))
        {
            return false;
        }

        if ((this == obj))
        {
            return true;
        }

        if ((obj.GetType() != typeof(OrdinalValue)))
        {
            return false;
        }

        return this.EqualsOrdinal(((OrdinalValue)(obj)));
    }

    public override int GetHashCode()
    {
        return this.ordinal;
    }

    public int GetOrdinal()
    {
        return this.ordinal;
    }

    public double GetRatio()
    {
        // Divides by 100 in floating point, so 250 gives 2.5 rather than the integer 2.
        return (this.GetOrdinal() / 100d);
    }

    public double FormatPercent()
    {
        // The ratio, not the raw ordinal, goes to PointsToRoundedEmu.
        return UnitConversion.PointsToRoundedEmu(this.GetRatio());
    }
}
