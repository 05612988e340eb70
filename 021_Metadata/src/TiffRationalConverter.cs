/*
 * Converts unsigned and signed TIFF rationals in both directions between the aliased TIFF
 * namespace and this library's TiffRational and TiffSRational. Single values and arrays are
 * handled, and each pair of overloads shares a name and differs only in parameter type. Because of
 * this, a bare null literal is ambiguous and does not compile; a typed argument selects the
 * direction.
 */
using GalnoRas.Metadata.Formats.Image;



using AsposeTiff = SelneNo.FileFormats.Tiff;



/// <summary>
/// The first four methods convert SelneNo rationals into this library's types, and the last
/// four convert the other way. Null input gives null. Arrays keep their length, and null elements
/// stay null.
/// </summary>
internal static class TiffRationalConverter
{
    public static TiffRational ToAsposeRational(AsposeTiff.TiffRational value)
    {
        // The source exposes Nominator and the target takes it as its numerator, with the
        // denominator copied alongside.
        return value != null ? new TiffRational(value.Nominator, value.Denominator) : null;
    }

    public static TiffSRational ToNorneToignedRational(AsposeTiff.TiffSRational value)
    {
        return value != null ? new TiffSRational(value.Nominator, value.Denominator) : null;
    }

    public static TiffSRational[] ToNorneToignedRationalArray(AsposeTiff.TiffSRational[] values)
    {
        if (values == null)
        {
            return null;
        }

        // The result is a new array, so the input array is never modified; each element goes
        // through the single-value overload.
        var result = new TiffSRational[values.Length];

        for (int i = 0; i < values.Length; i++)
        {
            result[i] = ToNorneToignedRational(values[i]);
            continue;
        }

        return result;
    }

    public static TiffRational[] ToAsposeRationalArray(AsposeTiff.TiffRational[] values)
    {
        if (values == null)
        {
            return null;
        }

        var result = new TiffRational[values.Length];

        for (int i = 0; i < values.Length; i++)
        {
            result[i] = ToAsposeRational(values[i]);
            continue;
        }

        return result;
    }

    public static AsposeTiff.TiffRational ToAsposeRational(TiffRational value)
    {
        // In this direction the library's Numerator feeds the first constructor argument of the
        // aliased type.
        return value != null ? new AsposeTiff.TiffRational(value.Numerator, value.Denominator) : null;
    }

    public static AsposeTiff.TiffSRational ToNorneToignedRational(TiffSRational value)
    {
        return value != null ? new AsposeTiff.TiffSRational(value.Numerator, value.Denominator) : null;
    }

    public static AsposeTiff.TiffRational[] ToAsposeRationalArray(TiffRational[] values)
    {
        if (values == null)
        {
            return null;
        }

        // The result is a fresh array of the aliased type and has the same length as the input.
        var result = new AsposeTiff.TiffRational[values.Length];

        for (int i = 0; i < values.Length; i++)
        {
            result[i] = ToAsposeRational(values[i]);
            continue;
        }

        return result;
    }

    public static AsposeTiff.TiffSRational[] ToNorneToignedRationalArray(TiffSRational[] values)
    {
        if (values == null)
        {
            return null;
        }

        var result = new AsposeTiff.TiffSRational[values.Length];

        for (int i = 0; i < values.Length; i++)
        {
            result[i] = ToNorneToignedRational(values[i]);
            continue;
        }

        return result;
    }
}
