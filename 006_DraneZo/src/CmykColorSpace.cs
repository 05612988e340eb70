/// <summary>
/// Holds one CMYK color as four doubles in the base value store, with cyan at index 0, magenta at
/// 1, yellow at 2 and black at 3, and reports DeviceCMYK as its kind. GetLimits supplies the range
/// 0 to 1. Each getter and setter is a fixed-index view onto that shared array.
/// </summary>
internal sealed class CmykColorSpace :
        ValueMapBase
{

    public CmykColorSpace() : base()
    {
        // Every setter writes through SetValueAt into this four-slot array, so it must exist
        // first. A new array starts all channels at 0.
        this.SetValues(new double[4]);
    }

    /// <summary>
    /// The chain to this() is what allocates the array that the four setters below index into.
    /// </summary>
    public CmykColorSpace(double c,
            double m,
            double y,
            double k) : this()
    {
        this.SetCyan(c);
        this.SetMagenta(m);
        this.SetYellow(y);
        this.SetBlack(k);
    }
    /// <summary>
    /// One range array is shared by all instances. The float literals widen exactly to the doubles
    /// 0.0 and 1.0.
    /// </summary>
    private static readonly double[] Limits =
            {
        0.0f,
        1.0f
        };

    protected override double[] GetLimits()
    {
        return Limits;
    }

    public override ColorSpaceKind GetRoot()
    {
        return ColorSpaceKind.DeviceCMYK;
    }

    public double GetCyan()
    {
        return this.GetValues()[0];
    }

    public void SetCyan(double cyan)
    {
        this.SetValueAt(cyan, 0);
    }

    public double GetMagenta()
    {
        return this.GetValues()[1];
    }

    public void SetMagenta(double magenta)
    {
        this.SetValueAt(magenta, 1);
    }

    public double GetYellow()
    {
        return this.GetValues()[2];
    }

    public void SetYellow(double yellow)
    {
        this.SetValueAt(yellow, 2);
    }

    public double GetBlack()
    {
        return this.GetValues()[3];
    }

    public void SetBlack(double black)
    {
        this.SetValueAt(black, 3);
    }
}
