/// <summary>
/// Mutable pair of doubles with value equality. Unset holds double.MinValue in both fields as a
/// sentinel. Equals returns false for null or any other type and true for the same instance;
/// otherwise it compares both fields with ==, so a pair holding NaN equals only itself. The hash
/// formats both values into one string and hashes that string.
/// </summary>
internal sealed class DoublePair2
{
    private double primary;
    private double secondary;
    public DoublePair2(double a, double b)
    {
        this.SetPrimary(a);
        this.SetSecondary(b);
    }
    public static DoublePair2 Unset = new DoublePair2(-1.7976931348623157E+308, -1.7976931348623157E+308);
    public double GetPrimary()
    {
        DoublePair2 a = this;
        return a.primary;
    }
    public void SetPrimary(double a)
    {
        this.primary = a;
    }
    public double GetSecondary()
    {
        DoublePair2 a = this;
        return a.secondary;
    }
    public void SetSecondary(double a)
    {
        this.secondary = a;
    }
    public override bool Equals(object a)
    {
        DoublePair2 b = default;
        DoublePair2 c = a as DoublePair2;
        if (c != null)
        {
            b = c;
        }
        else
        {
            return false;
        }
        if ((object)this == (object)b)
        {
            return true;
        }
        return b.primary == this.primary && b.secondary == this.secondary;
    }
    public override int GetHashCode()
    {
        return string.Format("{0},{1}", this.primary, this.secondary).GetHashCode();
    }
}
