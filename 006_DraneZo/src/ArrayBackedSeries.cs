/*
 * Holds the component values of a color whose color space must be ICC-based. The number of
 * components is taken from that color space's profile. One constructor checks the arguments, sizes
 * the component array from the profile, rejects a value array of a different length and then
 * stores each value through the base class's clamping setter. The other constructor leaves every
 * component at zero. GetRanges returns one shared empty array.
 */
using System;

/// <summary>
/// Represents a color space color that comes from an ICC profile.
/// </summary>
internal sealed class ArrayBackedSeries : RangedValueSeries
{
    public ArrayBackedSeries(double[] values, IBufferOperations cs)
    {
        if (values == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844164992));
        }

        if (cs == default)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844164971));
        }

        IccBasedColorSpace iccbased = cs as IccBasedColorSpace;
        if (iccbased == default)
        {
            throw new ArgumentException(StringTable5.Lookup(-844164966));
        }

        // The array is sized from the profile before the length check, so the check compares
        // against the profile's component count: a 4-component profile given 3 values throws here.
        SetValues(new double[iccbased.GetProfile().GetComponentCount()]);
        if (values.Length != GetValues().Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844164786));
        }

        for (int i = 0; i < values.Length; i++)
        {
            // Each value goes through the base class's SetClampedValue with its index, so what is
            // stored depends on that method and not only on the raw input.
            SetClampedValue(values[i], i);
        }
    }

    public ArrayBackedSeries(IBufferOperations cs)
    {
        if (cs == default)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844164737));
        }

        IccBasedColorSpace iccbased = cs as IccBasedColorSpace;
        if (iccbased == default)
        {
            throw new ArgumentException(StringTable5.Lookup(-844164966));
        }

        // No values are given, so every component keeps the array default of 0.
        SetValues(new double[iccbased.GetProfile().GetComponentCount()]);
    }

    /// <summary>
    /// One zero-length array is shared by every instance, so GetRanges allocates nothing per call.
    /// </summary>
    private static readonly double[] emptyRanges = new double[0];

    [System.Runtime.CompilerServices.SpecialName]
    protected override double[] GetRanges()
    {
        return emptyRanges;
    }

    /// <summary>
    /// Returns a type of the color space.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind4 GetKind()
    {
        return ColorSpaceKind4.ICCBased;
    }
}
