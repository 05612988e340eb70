/*
 * Holds six numbers read from a space-separated string and derives signed scales and a rotation
 * from them. Parse builds an instance, and every other member reads the stored array by position.
 * The constructor keeps the array it is given and does not copy it.
 */
using System;

internal sealed class AffineMatrix
{
    private readonly double[] values;

    internal AffineMatrix(double[] values)
    {
        this.values = values;
    }

    internal double GetA()
    {
        return values[0];
    }

    internal double GetB()
    {
        return values[1];
    }

    internal double GetC()
    {
        return values[2];
    }

    internal double GetD()
    {
        return values[3];
    }

    internal double GetE()
    {
        return values[4];
    }

    internal double GetF()
    {
        return values[5];
    }

    internal double GetScaleX()
    {
        // Math.Sign(0) is 0, so ScaleX is 0 whenever A is 0, whatever C holds; for "2 0 0 3 10 20"
        // ScaleX is 2 and ScaleY is 3.
        return Math.Sign(GetA()) * Math.Sqrt(GetA() * GetA() + GetC() * GetC());
    }

    internal double GetScaleY()
    {
        return Math.Sign(GetD()) * Math.Sqrt(GetB() * GetB() + GetD() * GetD());
    }

    internal double GetRotation()
    {
        return Math.Atan2(-GetB(), GetD());
    }

    internal bool IsIdentityOrientation()
    {
        // Returns true only for zero rotation, a nonzero A and a D of exactly 1, as with "5 0 0 1
        // 0 0".
        if (GetRotation() != 0d)
            return false;
        if (GetA() == 0d)
            return false;
        return GetD() == 1d;
    }

    internal static AffineMatrix Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        double[] values = new double[6];
        // Missing numbers stay 0 and entries past the sixth are ignored, so "1 2" yields 1 2 0 0 0
        // 0.
        for (int i = 0; i < values.Length && i < parts.Length; i++)
        {
            values[i] = PdfHelpers.ParseDouble(parts[i]);
        }
        return new AffineMatrix(values);
    }
}
