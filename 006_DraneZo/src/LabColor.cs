/*
 * Holds a three-component Lab value whose per-component bounds come from a six-entry array. The
 * base class reads that array through the override of __n1cdd1d623934dbfac4567359. Each setter
 * passes its value to SetClampedValue with component index 0, 1 or 2.
 */
using System;
using DraneZo.Text;

internal sealed class LabColor : RangedSampleSet
{
    private double[] ranges = new double[6]
    {
        0,
        -100,
        -100,
        0,
        100,
        100
    };

    /// <summary>
    /// Every other constructor chains here first, so the base values exist before any setter runs.
    /// </summary>
    public LabColor() { SetValues(new double[] { 0, -100, -100 }); }

    public LabColor(double a, double b, double c) : this() { SetLightness(a); SetChromaA(b); SetChromaB(c); }

    public LabColor(double a, double b, double c, ColorSpace2 d) : this()
    {
        // A null space fails before the kind check, and a non-Lab space fails before the cast,
        // which would otherwise throw InvalidCastException.
        if (d == null) throw new ArgumentNullException(StringTable2.GetString2(2121737879));
        if (d.GetMetadata() != ColorSpaceKind.Lab) throw new ArgumentException(StringTable2.GetString2(2121737858));
        ColorProfile2 lab = (ColorProfile2)d;
        // ranges is replaced before the three setters run, so they already see the profile's
        // bounds: 0 and 100 for lightness, then the four fzzc() values.
        ranges = new double[6]
        {
            0,
            100,
            lab.fzzc()[0],
            lab.fzzc()[1],
            lab.fzzc()[2],
            lab.fzzc()[3]
        };
        SetLightness(a);
        SetChromaA(b);
        SetChromaB(c);
    }

    public double GetLightness() { return GetValues()[0]; }
    public void SetLightness(double a) { SetClampedValue(a, 0); }
    public double GetChromaA() { return GetValues()[1]; }
    public void SetChromaA(double a) { SetClampedValue(a, 1); }
    public double GetChromaB() { return GetValues()[2]; }
    public void SetChromaB(double a) { SetClampedValue(a, 2); }
    protected override double[] __n1cdd1d623934dbfac4567359() { return ranges; }
    public override ColorSpaceKind GetMetadata() { return ColorSpaceKind.Lab; }
}
