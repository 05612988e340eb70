/*
 * Integer blend modes on 0..255 channel values, most built on Multiply, which rounds a·b/255
 * without division. The hue helpers measure luminosity as a 77/151/28 weighted sum shifted right
 * by 8, and they rescale channels with 16.16 fixed-point factors. OperandStack adds two copy
 * helpers to a stack of StackValue, and FloorOperator2 replaces the top value with its floor.
 */
using System;

internal sealed class ColorMath
{
    internal static int SelectSecond(int Cb, int Cs)
    {
        return Cs;
    }

    internal static int Multiply(int Cs, int Cb)
    {
        // Adding 128 and then cm >> 8 rounds a·b/255: 255·255 gives (65153 + 254) >> 8 = 255, and
        // 128·255 gives 128.
        int cm = Cs * Cb + 128;
        return (cm + (cm >> 8)) >> 8;
    }

    internal static int Screen(int Cb, int Cs)
    {
        return (Cb + Cs) - Multiply(Cb, Cs);
    }

    internal static int Darken(int Cb, int Cs)
    {
        return Math.Min(Cb, Cs);
    }

    internal static int Lighten(int Cb, int Cs)
    {
        return Math.Max(Cb, Cs);
    }

    internal static int ColorDodge(int Cb, int Cs)
    {
        if (Cb == 0)
        {
            return 0;
        }

        Cs = 255 - Cs;
        // Cs is now the source's distance from white; a Cb at or above it saturates to 255, which
        // also keeps the divisor below nonzero when the source is 255.
        if (Cb >= Cs)
        {
            return 255;
        }

        // Rounded 255·Cb/Cs: Cb = 50 with source 155 gives (25500 + 100) / 200 = 128.
        return (510 * Cb + Cs) / (Cs << 1);
    }

    internal static int ColorBurn(int Cb, int Cs)
    {
        Cb = 255 - Cb;
        if (Cb == 0)
        {
            return 255;
        }

        // Also catches Cs = 0, keeping the division below away from zero.
        if (Cb >= Cs)
        {
            return 0;
        }

        return 255 - ((510 * Cb + Cs) / (Cs << 1));
    }

    internal static int HardLight(int Cb, int Cs)
    {
        int cs2 = Cs << 1;
        // Sources up to 127 multiply with 2·Cs, and brighter ones screen with 2·Cs − 255.
        if (Cs <= 127)
        {
            return Multiply(Cb, cs2);
        }

        return Screen(Cb, cs2 - 255);
    }

    internal static int Overlay(int Cb, int Cs)
    {
        return HardLight(Cs, Cb);
    }

    internal static int SoftLight(int Cb, int Cs)
    {
        if (Cs < 128)
        {
            return Cb - Multiply(Multiply(255 - (Cs << 1), Cb), 255 - Cb);
        }
        else
        {
            int d = SoftLightBase(Cb);
            return Cb + Multiply((Cs << 1) - 255, d - Cb);
        }
    }

    internal static int SoftLightBase(int x)
    {
        // Below 64 this is a cubic built from Multiply steps; from 64 up it is the square root of
        // 255·x, so x = 64 gives 127 and x = 255 gives 255.
        if (x < 64)
        {
            return Multiply(Multiply(((x << 4) - 3060), x) + 1020, x);
        }

        return (int)Math.Sqrt(255 * x);
    }

    internal static int Difference(int Cb, int Cs)
    {
        return Math.Abs(Cb - Cs);
    }

    internal static int Exclusion(int Cb, int Cs)
    {
        return (Cb + Cs) - (Multiply(Cb, Cs) << 1);
    }

    /// <summary>
    /// Moves the source color to the backdrop's luminosity, then SetSaturation rescales that color
    /// around its luminosity to the backdrop's channel spread.
    /// </summary>
    internal static void BlendHue(ref int r, ref int g, ref int b, int Cr, int Cg, int Cb, int Cs_r, int Cs_g, int Cs_b)
    {
        int L1 = 0, L2 = 0, L3 = 0;
        ClipLuminosity(ref L1, ref L2, ref L3, Cs_r, Cs_g, Cs_b, Cr, Cg, Cb);
        SetSaturation(ref r, ref g, ref b, L1, L2, L3, Cr, Cg, Cb);
    }

    internal static void SetSaturation(ref int r, ref int g, ref int b, int Cmin_r, int Cmin_g, int Cmin_b,
        int Cmax_r, int Cmax_g, int Cmax_b)
    {
        // minrgb takes the largest channel of the first triple and maxrgb the smallest; when they
        // are equal the input is gray and is copied out.
        int minrgb = Math.Max(Cmin_r, Math.Max(Cmin_g, Cmin_b));
        int maxrgb = Math.Min(Cmin_r, Math.Min(Cmin_g, Cmin_b));
        if (maxrgb == minrgb)
        {
            r = Cmin_g;
            g = Cmin_g;
            b = Cmin_g;
            return;
        }

        int cmin_min = Math.Min(Cmax_r, Math.Min(Cmax_g, Cmax_b));
        // This is the 16.16 ratio of the second triple's spread to the first's; spreads of 100 and
        // 50 give 131072, which doubles each channel's distance from the luminosity.
        int inv_range = (Math.Max(Cmax_r, Math.Max(Cmax_g, Cmax_b)) - cmin_min) << 16;
        inv_range /= minrgb - maxrgb;
        int lcorisen = ((Cmin_r * 77) + (Cmin_g * 151) + (Cmin_b * 28) + 128) >> 8;
        int rintensity = lcorisen + (((Cmin_r - lcorisen) * inv_range) + 32768 >> 16);
        int gintensity = lcorisen + (((Cmin_g - lcorisen) * inv_range) + 32768 >> 16);
        int bintensity = lcorisen + (((Cmin_b - lcorisen) * inv_range) + 32768 >> 16);

        int min = Math.Min(rintensity, Math.Min(gintensity, bintensity));
        int max = Math.Max(rintensity, Math.Max(gintensity, bintensity));
        int mincoef , maxcoef ;
        // If a channel went past 0 or 255, the tighter of the two coefficients is used, so the
        // extreme channel lands on the bound and all three are rescaled around the same
        // luminosity.
        if (min < 0)
        {
            mincoef = (lcorisen << 16) / (lcorisen - min);
        }
        else
        {
            mincoef = 65536;
        }

        if (max > 255)
        {
            maxcoef = ((255 - lcorisen) << 16) / (max - lcorisen);
        }
        else
        {
            maxcoef = 65536;
        }

        inv_range = Math.Min(mincoef, maxcoef);
        rintensity = lcorisen + (((rintensity - lcorisen) * inv_range) + 32768 >> 16);
        gintensity = lcorisen + (((gintensity - lcorisen) * inv_range) + 32768 >> 16);
        bintensity = lcorisen + (((bintensity - lcorisen) * inv_range) + 32768 >> 16);

        r = rintensity;
        g = gintensity;
        b = bintensity;
    }

    internal static void SetLuminosity(ref int outputR, ref int outputG, ref int outputB, int Cr, int Cg, int Cb, int Cs_r, int Cs_g, int Cs_b)
    {
        ClipLuminosity(ref outputR, ref outputG, ref outputB, Cs_r, Cs_g, Cs_b, Cr, Cg, Cb);
    }

    internal static void ClipLuminosity(ref int outputM_r, ref int outputM_g, ref int outputM_b, int Cr, int Cg, int Cb, int Cs_r, int Cs_g, int Cs_b)
    {
        // Shift every channel by the luminosity difference, then, if a channel left 0..255, scale
        // toward l so that the largest or smallest channel lands at 255 or 0.
        int d = (((Cs_r - Cr) * 77) + ((Cs_g - Cg) * 151) + ((Cs_b - Cb) * 28) + 128) >> 8;
        // d is the second triple's luminosity minus the first's: (250,100,100) moved to gray 200
        // gives d = 55, r = 305 and l = 200, and coef = 55·65536/105 brings r back to 255.
        int r = Cr + d;
        int g = Cg + d;
        int b = Cb + d;
        int l = ((Cs_r * 77) + (Cs_g * 151) + (Cs_b * 28) + 128) >> 8;
        int coef;
        if (d > 0)
        {
            int max = Math.Max(r, Math.Max(g, b));
            // When max stays within 255 the scale stays at 1.0 (65536), which also avoids a
            // divide by zero.
            coef = max <= 255 ? 65536 : ((255 - l) << 16) / (max - l);
        }
        else
        {
            int min = Math.Min(r, Math.Min(g, b));
            coef = min >= 0 ? 65536 : (l << 16) / (l - min);
        }

        r = l + (((r - l) * coef + 32768) >> 16);
        g = l + (((g - l) * coef + 32768) >> 16);
        b = l + (((b - l) * coef + 32768) >> 16);
        outputM_r = r;
        outputM_g = g;
        outputM_b = b;
    }
}

internal sealed class OperandStack : System.Collections.Generic.Stack<StackValue>
{
    /// <summary>
    /// Enumeration yields the top first, so pushing the array back from its end gives a copy in the
    /// original order: after pushes 1, 2, 3, its Pop returns 3.
    /// </summary>
    public OperandStack Reversed()
    {
        StackValue[] arr = new StackValue[this.Count];
        int i = 0;
        foreach (StackValue v in this)
        {
            arr[i] = v;
            i++;
        }

        var clone = new OperandStack();
        for (i = arr.Length - 1; i >= 0; i--)
        {
            clone.Push(arr[i]);
        }

        return clone;
    }

    public StackValue[] CopyToArray()
    {
        int i = this.Count;
        var arr = new StackValue[i];
        // Filling from the end puts the top last: pushes 1, 2, 3 give [1, 2, 3].
        foreach (StackValue v in this)
        {
            arr[--i] = v;
        }

        return arr;
    }
}

internal sealed class FloorOperator2 : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        // Goes through double via StackValue's explicit conversions; on an empty stack, Pop throws
        // InvalidOperationException.
        stack.Push((StackValue)Math.Floor((double)stack.Pop()));
    }
}
