/*
 * Turns colour values from several colour spaces into RgbColor3 triples, or an RGB colour into a
 * CmykColorSpace. Each conversion hands component arrays to a supplied converter and reads the
 * filled output array. Most entry points reject null arguments with ArgumentNullException. The
 * three-component conversions share ConvertComponents.
 */
using System;

internal sealed class VectorConverter
{
    public static RgbColor3 ReadVector(CmykColorSpace a, CmykToRgbConverter b, bool c)
    {
        if (a == null) { throw new ArgumentNullException(StringDecoder2.GetString(1581116085)); }
        double[] ai = new double[3];
        // When c is true the transform fills ai in place; otherwise the array returned by Convert
        // replaces ai, and either way three components are read.
        if (c) { b.ApplyTransform(a.GetValues(), ai); } else { ai = b.Convert(a.GetValues(), ai); }
        return new RgbColor3(ai[0], ai[1], ai[2]);
    }

    public static CmykColorSpace WriteVector(RgbColor3 a, GrayscaleConverter b)
    {
        if (a == null) { throw new ArgumentNullException(StringDecoder2.GetString(1581118798)); }
        if (b == null) { throw new ArgumentNullException(StringDecoder2.GetString(1581118787)); }
        // The output needs four slots, one for each CmykColorSpace constructor argument.
        double[] ai = new double[4];
        b.Transform(a.GetValues(), ai);
        return new CmykColorSpace(ai[0], ai[1], ai[2], ai[3]);
    }

    public static RgbColor3 VectorFromArray(double[] a)
    {
        // Only the first element is read and repeated into all three channels, so {0.4} gives
        // (0.4, 0.4, 0.4); an empty array throws IndexOutOfRangeException.
        return new RgbColor3(a[0], a[0], a[0]);
    }

    public static void CopyVector(double[] a, double[] b)
    {
        // Spreads a[0] across the first three slots of b, which must hold at least three elements.
        b[0] = a[0];
        b[1] = a[0];
        b[2] = a[0];
    }

    public static RgbColor3 VectorFromPoint(GrayColor a)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118804)); }
        // The gray level is used directly for each channel, with no converter involved.
        return new RgbColor3(a.GetGray(), a.GetGray(), a.GetGray());
    }

    public static RgbColor3 VectorFromVertex(CalGrayColorSpace a, ColorConverter3 b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118825)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118818)); }
        double c = a.GetGray();
        // The single gray value is repeated three times so the three-input converter path can be
        // reused.
        return ConvertComponents(c, c, c, b);
    }

    public static RgbColor3 VectorFromBounds(RgbColorSpace a, ColorConverter3 b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118839)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118728)); }
        double e = a.GetRed();
        double f = a.GetGreen();
        double g = a.GetBlue();
        return ConvertComponents(e, f, g, b);
    }

    public static RgbColor3 VectorFromPosition(LabPosition a, ColorConverter3 b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118749)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118742)); }
        double e = a.GetL();
        double f = a.GetA();
        double g = a.GetB();
        return ConvertComponents(e, f, g, b);
    }

    public static RgbColor3 VectorFromSample(IndexedColorSpace a, SampledFunction b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118769)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118922)); }
        // The palette index becomes a one-element input, and the channels come from the array the
        // converter returns rather than from the original vs.
        double[] s = new double[] { a.GetIndex() };
        double[] vs = new double[3];
        vs = b.Convert(s, vs);
        return new RgbColor3(vs[0], vs[1], vs[2]);
    }

    public static RgbColor3 VectorFromSampler(SeparationColorSpace a, SeparationColorSpace2 b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118943)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118928)); }
        double[] s = new double[] { a.GetValue() };
        double[] vs = new double[3];
        vs = b.Convert(s, vs);
        return new RgbColor3(vs[0], vs[1], vs[2]);
    }

    public static RgbColor3 VectorFromHandle(DeviceNColorSpace a, DeviceNColorSpace2 b)
    {
        if (a == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118949)); }
        if (b == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118974)); }
        double[] vs = new double[3];
        // All components of the DeviceN colour are passed unchanged, so their count is whatever
        // GetComponents returns.
        vs = b.Convert(a.GetComponents(), vs);
        return new RgbColor3(vs[0], vs[1], vs[2]);
    }

    private static RgbColor3 ConvertComponents(double a, double b, double c, ColorConverter3 d)
    {
        if (d == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1581118963)); }
        double[] s = new double[] { a, b, c };
        double[] vs = new double[3];
        // The result is read from the returned array, so a converter that allocates its own output
        // array still works.
        vs = d.Convert(s, vs);
        return new RgbColor3(vs[0], vs[1], vs[2]);
    }
}
