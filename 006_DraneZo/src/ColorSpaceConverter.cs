/*
 * Converts three-component colour values in place between encoded XYZ and encoded CIE L*a*b*, and
 * a variant of the encoded values scaled by 65280/65535 that is flagged as LogLuv. An instance
 * remembers which space the values are in (currentType) and whether they carry that scaling
 * (isLogLuv). SetPreviousState seeds this state. ProcessColor converts into a profile's input
 * space and then moves the state to that profile's output space, while ConvertToType converts
 * without touching the state. The static helpers chain decode, colour-math and encode steps, and
 * the overloads that take a reference white fall back to the shared default when passed null.
 */
using System;

internal sealed class ColorSpaceConverter
{
    /// <summary>
    /// Default white point for the overloads without a reference, and for the reference overloads
    /// when they get null; with every component 100, XYZ (100,100,100) maps to L=100, a=0, b=0.
    /// </summary>
    static float[] referenceWhite = { 100f, 100f, 100f };

    bool isLogLuv = false;
    ColorSpaceKind2 currentType = ColorSpaceKind2.UnknownData;

    public ColorSpaceConverter() { }

    /// <summary>
    /// The LogLuv scaling is tracked only for a Lab-type space that came from TIFF; any other
    /// combination clears the flag.
    /// </summary>
    public void SetPreviousState(ColorSpaceKind2 type, bool fromTIFF)
    {
        isLogLuv = ByteFormatter.IsLabType(type) && fromTIFF;
        this.currentType = type;
    }

    public void ProcessColor(float[] values, ColorSource profile)
    {
        ColorSpaceKind2 type = profile.GetInputSpace();
        bool fromTIFFLogLuv = profile.IsTiffLogLuv();
        // The target counts as LogLuv-scaled only when the profile reports TIFF LogLuv and its
        // input space is Lab; XYZ input from such a profile is treated as plain.
        bool toTIFFLogLuv = fromTIFFLogLuv && type == ColorSpaceKind2.LabData;
        bool checkCorrectness = true;

        // Leaving the scaled form: the 65280 scaling is undone first, then Lab becomes XYZ if the
        // target is XYZ; any other target keeps the Lab values.
        if (this.isLogLuv && !toTIFFLogLuv)
        {
            NormalizeEncoded(values, checkCorrectness);
            if (type == ColorSpaceKind2.XyzData)
                ToXyzEncoded(values, checkCorrectness);
        }
        else if (!this.isLogLuv && toTIFFLogLuv)
        {
            if (this.currentType == ColorSpaceKind2.XyzData)
                ToLabEncoded(values, checkCorrectness);
            DenormalizeEncoded(values, checkCorrectness);
        }
        else
        {
            // Same encoding on both sides: only an XYZ/Lab switch changes the values, and any
            // other pair of spaces passes through untouched.
            if (this.currentType != type)
            {
                if (this.currentType == ColorSpaceKind2.XyzData && type == ColorSpaceKind2.LabData)
                    ToLabEncoded(values, checkCorrectness);
                else if (this.currentType == ColorSpaceKind2.LabData && type == ColorSpaceKind2.XyzData)
                    ToXyzEncoded(values, checkCorrectness);
            }
        }

        // The state now describes the profile's output, so the next ProcessColor call converts
        // from there.
        this.currentType = profile.GetOutputSpace();
        this.isLogLuv = fromTIFFLogLuv && this.currentType == ColorSpaceKind2.LabData;
    }

    /// <summary>
    /// Converts from the remembered state toward type but never updates currentType or isLogLuv, so
    /// calling it again on already converted values applies the conversion a second time.
    /// </summary>
    public void ConvertToType(float[] values, ColorSpaceKind2 type)
    {
        bool checkCorrectness = true;

        // Scaled values are always normalised, even when type already matches; the conversion to
        // XYZ follows only for an XYZ target.
        if (this.isLogLuv)
        {
            NormalizeEncoded(values, checkCorrectness);
            if (type == ColorSpaceKind2.XyzData)
                ToXyzEncoded(values, checkCorrectness);
        }
        else
        {
            if (this.currentType == type)
                return;

            if (this.currentType == ColorSpaceKind2.XyzData && type == ColorSpaceKind2.LabData)
                ToLabEncoded(values, checkCorrectness);
            else if (this.currentType == ColorSpaceKind2.LabData && type == ColorSpaceKind2.XyzData)
                ToXyzEncoded(values, checkCorrectness);
        }
    }

    /// <summary>
    /// Encoded Lab to encoded XYZ: the 0..1 Lab encoding is removed, the default-white formula is
    /// applied, and the result is scaled by 32768/65535; ByteFormatter.ClampValues runs only at the
    /// end.
    /// </summary>
    public static void ToXyzEncoded(float[] values, bool checkCorrectness)
    {
        DecodeLab(values);
        LabToXyz(values);
        EncodeXyz(values);

        if (checkCorrectness)
            ByteFormatter.ClampValues(values);
    }

    public static void ToXyzEncoded(float[] values, bool checkCorrectness, float[] reference)
    {
        DecodeLab(values);
        LabToXyz(values, reference);
        EncodeXyz(values);

        if (checkCorrectness)
            ByteFormatter.ClampValues(values);
    }

    /// <summary>
    /// Unlike the XYZ direction, ClampValues runs on the input before decoding as well as after
    /// encoding.
    /// </summary>
    public static void ToLabEncoded(float[] values, bool checkCorrectness)
    {
        if (checkCorrectness)
            ByteFormatter.ClampValues(values);

        DecodeXyz(values);
        XyzToLab(values);
        EncodeLab(values);

        if (checkCorrectness)
            ByteFormatter.ClampValues(values);
    }

    public static void ToLabEncoded(float[] values, bool checkCorrectness, float[] reference)
    {
        if (checkCorrectness)
            ByteFormatter.ClampValues(values);

        DecodeXyz(values);
        XyzToLab(values, reference);
        EncodeLab(values);

        if (checkCorrectness)
            ByteFormatter.ClampValues(values);
    }

    /// <summary>
    /// The LogLuv scaling is undone before the Lab-to-XYZ step; NormalizeToLab runs the reverse
    /// order.
    /// </summary>
    public static void NormalizeToXyz(float[] values, bool checkCorrectness, float[] reference)
    {
        NormalizeEncoded(values, checkCorrectness);
        ToXyzEncoded(values, checkCorrectness, reference);
    }

    public static void NormalizeToXyz(float[] values, bool checkCorrectness)
    {
        NormalizeEncoded(values, checkCorrectness);
        ToXyzEncoded(values, checkCorrectness);
    }

    public static void NormalizeToLab(float[] values, bool checkCorrectness, float[] reference)
    {
        ToLabEncoded(values, checkCorrectness, reference);
        DenormalizeEncoded(values, checkCorrectness);
    }

    public static void NormalizeToLab(float[] values, bool checkCorrectness)
    {
        ToLabEncoded(values, checkCorrectness);
        DenormalizeEncoded(values, checkCorrectness);
    }

    /// <summary>
    /// Each component is multiplied by 65535/65280, so 65280 becomes 65535 and 0 stays 0; the
    /// result is clamped only when checkCorrectness is set.
    /// </summary>
    public static void NormalizeEncoded(float[] values, bool checkCorrectness)
    {
        values[0] = values[0] * 65535 / 65280;
        values[1] = values[1] * 65535 / 65280;
        values[2] = values[2] * 65535 / 65280;

        if (checkCorrectness)
            ByteFormatter.ClampValues(values);
    }

    /// <summary>
    /// Inverse of NormalizeEncoded, with no clamping: 65535 becomes 65280.
    /// </summary>
    public static void DenormalizeEncoded(float[] values, bool checkCorrectness)
    {
        values[0] = values[0] * 65280 / 65535;
        values[1] = values[1] * 65280 / 65535;
        values[2] = values[2] * 65280 / 65535;
    }

    /// <summary>
    /// Maps L from 0..100 to 0..1 and a, b from -128..127 to 0..1; for example L=50, a=-128, b=127
    /// becomes 0.5, 0, 1.
    /// </summary>
    public static void EncodeLab(float[] values)
    {
        values[0] /= 100;

        values[1] = (values[1] + 128) / 255;
        values[2] = (values[2] + 128) / 255;
    }

    /// <summary>
    /// Exact inverse of EncodeLab: 0.5, 0, 1 returns to 50, -128, 127.
    /// </summary>
    public static void DecodeLab(float[] values)
    {
        values[0] *= 100;

        values[1] = values[1] * 255 - 128;
        values[2] = values[2] * 255 - 128;
    }

    /// <summary>
    /// Returns a new array. Chroma is the length of (a, b) and hue is atan2(b, a) in degrees,
    /// shifted into 0..360; for example a=0, b=-10 gives C=10 and h=-90+360=270.
    /// </summary>
    public static float[] LabToLch(float[] values)
    {
        float[] result = new float[3];
        float C = (float)Math.Sqrt((double)(values[1] * values[1] + values[2] * values[2]));
        float h = (float)(Math.Atan2((double)values[2], (double)values[1]) * 180.0 / Math.PI);

        while (h < 0)
            h += 360;

        result[0] = values[0];
        result[1] = C;
        result[2] = h;

        return result;
    }

    /// <summary>
    /// Inverse of LabToLch with L passed through: C=10, h=270 gives a≈0 and b=-10, within float
    /// rounding.
    /// </summary>
    public static float[] LchToLab(float[] values)
    {
        float[] result = new float[] { values[0], (float)(values[1] * Math.Cos(values[2] * Math.PI / 180)), (float)(values[1] * Math.Sin(values[2] * Math.PI / 180)) };

        return result;
    }

    // 0..65535 -> 0..32768
    public static float EncodeXyzComponent(float value)
    {
        return value * 32768 / 65535;
    }

    // 0..32768 -> 0..65535
    public static float DecodeXyzComponent(float value)
    {
        return value * 65535 / 32768;
    }

    /// <summary>
    /// Only the first three entries are encoded; any further entries are left as they are.
    /// </summary>
    public static void EncodeXyz(float[] values)
    {
        for (int i = 0; i < 3; i++)
            values[i] = EncodeXyzComponent(values[i]);
    }

    public static void DecodeXyz(float[] values)
    {
        for (int i = 0; i < 3; i++)
            values[i] = DecodeXyzComponent(values[i]);
    }

    /// <summary>
    /// k1 is the lightness term shared by all three outputs. The order matters: a is read for X
    /// before values[1] is overwritten. For L=100, a=b=0, k1=1 and each output is 1 times the white
    /// component, 100.
    /// </summary>
    public static void LabToXyz(float[] values)
    {
        float k1 = (values[0] + 16) / 116;

        values[0] = LabInverse(values[1] / 500 + k1) * referenceWhite[0];
        values[1] = LabInverse(k1) * referenceWhite[1];
        values[2] = LabInverse(k1 - values[2] / 200) * referenceWhite[2];
    }

    /// <summary>
    /// Each XYZ component is divided by its white component before LabForward; L=116·fY−16, a comes
    /// from fX−fY and b from fY−fZ, so (100,100,100) gives (100,0,0).
    /// </summary>
    public static void XyzToLab(float[] values)
    {
        float fX = LabForward(values[0] / referenceWhite[0]);
        float fY = LabForward(values[1] / referenceWhite[1]);
        float fZ = LabForward(values[2] / referenceWhite[2]);

        values[0] = 116 * fY - 16;
        values[1] = 500 * (fX - fY);
        values[2] = 200 * (fY - fZ);
    }

    /// <summary>
    /// Same as LabToXyz, but with a caller-given white; null selects referenceWhite.
    /// </summary>
    public static void LabToXyz(float[] values, float[] reference)
    {
        if (reference == null)
            reference = referenceWhite;

        float k1 = (values[0] + 16) / 116;

        values[0] = LabInverse(values[1] / 500 + k1) * reference[0];
        values[1] = LabInverse(k1) * reference[1];
        values[2] = LabInverse(k1 - values[2] / 200) * reference[2];
    }

    public static void XyzToLab(float[] values, float[] reference)
    {
        if (reference == null)
            reference = referenceWhite;

        float fX = LabForward(values[0] / reference[0]);
        float fY = LabForward(values[1] / reference[1]);
        float fZ = LabForward(values[2] / reference[2]);

        values[0] = 116 * fY - 16;
        values[1] = 500 * (fX - fY);
        values[2] = 200 * (fY - fZ);
    }

    /// <summary>
    /// Cube root above the threshold and a linear segment below it, so a ratio of 0 gives 4/29, and
    /// L then comes out as 116·4/29−16 = 0.
    /// </summary>
    static float LabForward(float value)
    {
        if (value > 0.008856451679)
            return (float)Math.Pow(value, 1.0 / 3);
        else
            return (float)(7.787037037037037 * value + 4.0 / 29);
    }

    /// <summary>
    /// Inverse of LabForward: a cube above the threshold and the linear inverse between 4/29 and
    /// the threshold; anything at or below 4/29 gives 0, so L=0 (k1=4/29) yields 0 and no result is
    /// negative.
    /// </summary>
    static float LabInverse(float value)
    {
        if (value > 0.20689303448275861)
            return value * value * value;
        else if (value > 4.0 / 29)
            return (float)((value - 4.0 / 29) / 7.787037037037037);
        else
            return 0f;
    }
}
