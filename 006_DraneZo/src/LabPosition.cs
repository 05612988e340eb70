using System;

/// <summary>
/// Represents a color in the CIE Lab colorspace.
/// </summary>
internal sealed class LabPosition : ValueMapBase
{
    /// <summary>
    /// Limits of this instance, set only when it is built with an alternate color space.
    /// </summary>
    private double[] decodeLimits;
    /// <summary>
    /// Create a new instance of this class.
    /// </summary>
    public LabPosition()
    {
        // Initial components are L 0, a -100, b -100; the other constructors overwrite all three.
        base.SetValues(new double[] { 0, -100, -100 });
    }

    /// <summary>
    /// Create a new instance of this class with the given luminance, a, b.
    /// </summary>
    /// <param name="l">L.</param>
    /// <param name="a">a.</param>
    /// <param name="b">b.</param>
    public LabPosition(double l, double a, double b)
        : this()
    {
        this.SetL(l);
        this.SetA(a);
        this.SetB(b);
    }

    /// <summary>
    /// Create a new instance of this class with the given luminance, a, b.
    /// </summary>
    /// <param name="l">L.</param>
    /// <param name="a">a.</param>
    /// <param name="b">b.</param>
    /// <param name="alternateColorSpace">Lab colorspace whose ranges initialize the decode
    /// array.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException"></exception>
    public LabPosition(double l, double a, double b, IImageProcessor alternateColorSpace)
        : this()
    {
        // The null check comes before the kind check so a missing argument throws
        // ArgumentNullException, not a null dereference.
        if (alternateColorSpace == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581162180));
        }
        if (alternateColorSpace.GetFilter() != ColorSpaceKind.Lab)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581162201));
        }
        // The cast depends on the check above: only a Lab color space is treated as a
        // LabColorConverter.
        LabColorConverter labOfAlternateColorSpace = (LabColorConverter)alternateColorSpace;
        // Pairs of minimum and maximum per component: L is fixed at 0 to 100, while a and b take
        // the first four range values of the alternate space, for example a range of -128, 127,
        // -128, 127 gives limits 0, 100, -128, 127, -128, 127.
        decodeLimits = new double[] {
            0, 100,
            labOfAlternateColorSpace.GetRange()[0], labOfAlternateColorSpace.GetRange()[1],
            labOfAlternateColorSpace.GetRange()[2], labOfAlternateColorSpace.GetRange()[3]
        };
        // Components are set after the limits are replaced so that the setters see the new ranges.
        this.SetL(l);
        this.SetA(a);
        this.SetB(b);
    }

    /// <summary>
    /// L.
    /// </summary>
    public double GetL()
    {
        return this.GetValues()[0];
    }

    /// <summary>
    /// L.
    /// </summary>
    public void SetL(double l)
    {
        this.SetValueAt(l, 0);
    }

    /// <summary>
    /// a.
    /// </summary>
    public double GetA()
    {
        return this.GetValues()[1];
    }

    /// <summary>
    /// a.
    /// </summary>
    public void SetA(double a)
    {
        this.SetValueAt(a, 1);
    }

    /// <summary>
    /// b.
    /// </summary> 
    public double GetB()
    {
        return this.GetValues()[2];
    }

    /// <summary>
    /// b.
    /// </summary> 
    public void SetB(double b)
    {
        this.SetValueAt(b, 2);
    }

    /// <summary>
    /// Returns null unless this instance was built with an alternate color space.
    /// </summary>
    protected override double[] GetLimits()
    {
        return decodeLimits;
    }

    public override ColorSpaceKind GetRoot()
    {
        return ColorSpaceKind.Lab;
    }
}
