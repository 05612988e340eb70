using System;

/// <summary>
/// A length held as whole thousandths of a point. Equality and the hash use only that integer,
/// which lets the pool share equal instances.
/// </summary>
internal sealed class PointLength : ColorSpaceBase
{
    private int m_value;

    #region .ctor
    private PointLength(double val, string name, float dotsPerInch)
    {
        m_value = dotsPoints(val, name, dotsPerInch);
    }
    #endregion

    private static ObjectPool _pool = new ObjectPool();

    /// <summary>
    /// Object holding the measure 0
    /// </summary>
    public static PointLength Zero = new PointLength(0, StringTable5.Lookup(-843835841), 1f);

    #region Public static methods

    /// <summary>
    /// Creates a Measurement based on the given units
    /// </summary>
    /// <param name="val"></param>
    /// <param name="name"></param>
    /// <param name="dotsPerInch"></param>
    /// <returns></returns>
    public static PointLength Create(double val, string name, float dotsPerInch)
    {
        // Any zero value returns the shared Zero, whatever the unit and resolution. A nonzero
        // value that converts to 0 is still equal to Zero.
        if (val == 0)
        {
            return Zero;
        }

        return (PointLength)_pool.Intern(new PointLength(val, name, dotsPerInch));
    }

    /// <summary>
    /// Creates a Measurement based on the given units using
    /// 1 device unit per point
    /// </summary>
    /// <param name="val"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static PointLength Create(double val, string name)
    {
        return Create(val, name, 1.0f);
    }

    /// <summary>
    /// Creates a Measurement based on the given distance in device units (points).
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static PointLength Create(double val)
    {
        // This unit takes the no-scaling branch, so val is stored as given, truncated to an
        // integer.
        return Create(val, StringTable5.Lookup(-843835841), 1.0f);
    }
    #endregion

    #region Static Auxiliary classes
    /// <summary>
    /// Returns the value of the measurement in thousandths of a point for the given unit.
    /// </summary>
    private static int dotsPoints(double value, string uom, float dotsPerInch)
    {
        // Scales by the given resolution; for example, 2 with dotsPerInch 1.5 becomes 3000.
        if (StringTable5.Lookup(-844740173).Equals(uom))
        {
            value *= dotsPerInch * 1000f;
        }
        else if (StringTable5.Lookup(-844740166).Equals(uom))
        {
            // For example, 1.5 with this factor becomes 108000.
            value *= 72 * 1000;
        }
        else if (StringTable5.Lookup(-844740031).Equals(uom))
        {
            value *= 28346.4567;
        }
        else if (StringTable5.Lookup(-844740024).Equals(uom))
        {
            value *= 2834.64567;
        }
        else if (StringTable5.Lookup(-844752525).Equals(uom))
        {
            value *= 1000;
        }
        else if (StringTable5.Lookup(-844740001).Equals(uom))
        {
            value *= 12 * 1000;
        }
        else if (StringTable5.Lookup(-843835841).Equals(uom))
        {
            // do nothing
        }
        else
        {
            // An unrecognised unit gives 0.
            value = 0;
        }

        // The cast truncates toward zero, so 0.0015 times 1000 gives 1. A result outside the int
        // range does not fit, and the cast then gives an unspecified value.
        return (int)value;
    }
    #endregion

    #region ColorSpaceBase implementation

    public override int Offset()
    {
        return (this.m_value);
    }

    /// <summary>
    /// The length argument is ignored; the stored value is already absolute.
    /// </summary>
    public override int Offset(LengthValue2 length)
    {
        return (this.m_value);
    }

    public override double ToDouble()
    {
        return m_value;
    }

    public override double ToDouble(LengthValue2 length)
    {
        return m_value;
    }

        public override bool IsEnabled()
        {
            return true;
        }

    #endregion

    public override String ToString()
    {
        return m_value + StringTable5.Lookup(-843835841);
    }

    public override bool Equals(Object obj)
    {
        if (this == obj)
            return true;

        PointLength measure = obj as PointLength;

        if (measure == null)
            return false;

        return measure.m_value == m_value;
    }

    public override int GetHashCode()
    {
        return m_value;
    }

    public override int Count()
    {
        return base.Count();
    }
}
