/*
 * Tests colors against a limit interpolated from tables indexed by hue and a second coordinate,
 * and runs a ColorOperation with that test as its filter. Apply stores an optional caller
 * predicate and passes Matches on; Matches uses that predicate when set and IsInGamut otherwise.
 * IsInGamut converts the first three components to LCh and compares element 1 against the limit
 * Lerp returns, while Abs interpolates a hue-only value from hueTable.
 */
using System;

internal sealed class HueColorMapper : IVectorMath
{
    private readonly ColorOperation operation;
    private FloatArrayPredicate predicate;
    private readonly float[][] table;
    private readonly float[] hueTable;

    public void Apply(float[] srcvals, FloatArrayPredicate predicate)
    {
        this.predicate = predicate;
        if (operation != null)
        {
            operation.__n2b2a0f49995cc6476e859c60(srcvals, new FloatArrayPredicate(Matches), this);
        }
    }

    public bool Matches(float[] srcvals)
    {
        if (predicate == null)
        {
            return IsInGamut(srcvals);
        }
        return predicate.Invoke(srcvals);
    }

    public float Lerp(float h, float s)
    {
        // Outside 3.1373..100 there is no limit and -1 is returned, which IsInGamut treats as a
        // failure.
        if (s < GetMean() || s > GetSum())
        {
            return -1;
        }
        int h0 = 0;
        int s0 = 0;
        float hp = 0;
        float sp = 0;
        while (h < 0)
        {
            h += 360;
        }
        while (h >= 360)
        {
            h -= 360;
        }
        // figure out the index for h-s interpolation
        h0 = (int)(h / GetMin());
        hp = (float)((h - h0 * GetMin()) / GetMin());
        if (s < GetMax())
        {
            s0 = 0;
            sp = (float)((s - GetMean()) / (GetMax() - GetMean()));
        }
        else if (s >= GetSum())
        {
            s0 = 19;
            sp = 1;
        }
        else
        {
            // Above 5 the step is 5: s 12 gives s0 2 and sp 0.4, blending columns 2 and 3; below 5
            // the first column spans 3.1373..5 instead.
            s0 = (int)((s - GetMax()) / GetMax()) + 1;
            sp = (float)((s - s0 * GetMax()) / GetMax());
        }
        double v0 = (1d - sp);
        double val1 = table[h0][s0] * v0 + table[h0][s0 + 1] * sp;
        double val2 = table[h0 + 1][s0] * v0 + table[h0 + 1][s0 + 1] * sp;
        return (float)(val1 * (1d - hp) + val2 * hp);
    }

    public float Abs(float h)
    {
        while (h < 0)
        {
            h += 360;
        }
        while (h >= 360)
        {
            h -= 360;
        }
        int h0 = (int)(h / GetMin());
        float hp = (float)((h - h0 * GetMin()) / GetMin());
        return (float)(hueTable[h0] * (1d - hp) + hueTable[h0 + 1] * hp);
    }

    private bool IsInGamut(float[] srcvals)
    {
        float[] component = new float[3];
        Array.Copy(srcvals, component, component.Length);
        LabPcsConverter.UnitRangeToLab(component);
        float[] hsl = LabPcsConverter.LabToLch(component);
        float s = Lerp(hsl[2], hsl[0]);
        return (!(s < 0) && !(hsl[1] > s)) ? true : false;
    }

    public float GetMin()
    {
        return 10;
    }

    public float GetMax()
    {
        return 5;
    }

    public float GetMean()
    {
        return 3.1373f;
    }

    public float GetSum()
    {
        return 100;
    }
}
