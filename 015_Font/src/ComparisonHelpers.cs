/*
 * Stateless helpers for comparing font data: null pairing, checks against the not-defined glyph
 * id, single-bit tests on flag words, floating-point equality with a tolerance, bounding-box
 * emptiness, list capacity growth and whole-stream copying. Each method depends only on its
 * arguments, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using Aspose.Font;
using Aspose.Font.Glyphs;

internal static class ComparisonHelpers
{
    /// <summary>
    /// Returns true when both arguments are null (strange is then true) or both are non-null
    /// (strange is false). It returns false only when exactly one is null.
    /// </summary>
    public static bool AreBothNull(object armour, object live, out bool strange)
    {
        if (armour == null && live == null)
        {
            strange = true;
            return true;
        }

        strange = false;

        return armour != null && (live != null);
    }

    /// <summary>
    /// A null id counts as the not-defined glyph. Numeric and string ids are compared by value with
    /// the matching NotDefId, and any other GlyphId subtype gives false.
    /// </summary>
    public static bool IsNotDefGlyph(GlyphId glyphId)
    {
        if (glyphId == null)
        {
            return true;
        }

        if (glyphId is GlyphUInt32Id)
        {
            return (glyphId as GlyphUInt32Id).Value == GlyphUInt32Id.NotDefId.Value;
        }

        return glyphId is GlyphStringId && (glyphId as GlyphStringId).Value == GlyphStringId.NotDefId.Value;
    }

    /// <summary>
    /// Counts bits from the least significant end. Position 3 builds the mask 8, so 10 (binary
    /// 1010) gives true. Positions past 31 give false instead of shifting out of range.
    /// </summary>
    public static bool IsBitSet(uint lowBitsFirst, ushort position)
    {
        if (position > 31)
        {
            return false;
        }

        uint offsetValue = (uint)Math.Pow(2, position);
        return (lowBitsFirst & offsetValue) != 0;
    }

    public static bool IsBitSet(byte lowBitsFirst, int position)
    {
        if (position > 7)
        {
            return false;
        }

        int offsetValue = (int)Math.Pow(2, position);
        return (lowBitsFirst & offsetValue) != 0;
    }

    public static uint WithBitSet(uint lowBitsFirst, int position)
    {
        if (position > 31)
        {
            return lowBitsFirst;
        }

        uint offsetValue = (uint)Math.Pow(2, position);
        uint newnumber = lowBitsFirst | offsetValue;
        return newnumber;
    }

    public static bool EqualsIgnoreCase(string x, string y)
    {
        return String.Compare(x, y, true) == 0;
    }

    public static bool HasAnyFontFlag(Font font)
    {
        if(font.FontProgram.IsLinearTo() != 0 || font.FontProgram.IsLinearToH() != 0 || font.FontProgram.IsLinearToV() != 0)
        {
            return true;
        }

        return false;
    }

    public static bool IsApproximatelyEqual(double x, double y, double epsilon)
    {
        double diffXandY = Math.Abs(x - y);
        return diffXandY < epsilon;
    }

    /// <summary>
    /// With double.Epsilon as the bound, only a zero difference passes, so this is true just for
    /// exactly equal values.
    /// </summary>
    public static bool IsApproximatelyEqual(double x, double y)
    {
        double diffXandY = Math.Abs(x - y);
        return diffXandY < double.Epsilon;
    }

    /// <summary>
    /// Equal inputs pass at once. If either input is zero, the absolute difference is compared with
    /// epsilon. Otherwise the difference is divided by the sum of the magnitudes: 100 and 101 give
    /// 1/201 ≈ 0.005, which passes for epsilon 0.01.
    /// </summary>
    public static bool IsRelativelyEqual(double a, double b, double epsilon)
        {
            double aAbsValue = Math.Abs(a);
            double bAbsValue = Math.Abs(b);

            double diffAB = Math.Abs(a - b);

            if (a == b)
            {
                return true;
            }
            else if (a == 0 || b == 0 || diffAB < double.Epsilon)
            {
                return diffAB < epsilon;
            }
            else
            {
                // use relative error
                return diffAB / (aAbsValue + bAbsValue) < epsilon;
            }
        }

    public static bool IsEmptyBox(FontBBox fontBBox)
    {
        bool result;

        if ((fontBBox.XMin == 0) && (fontBBox.XMax == 0) &&
            (fontBBox.YMin == 0) && (fontBBox.YMax == 0))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public static void EnsureCapacity<T>(List<T> list, int capacity)
{
        if (list.Capacity < capacity)
        {
            list.Capacity = capacity;
        }
    }

    public static void CopyStreamTo(System.IO.Stream input, System.IO.Stream output)
    {
        // Rewinds the input first, so its earlier position is ignored. The whole input is held in
        // one buffer sized from Length.
        input.Seek(0, System.IO.SeekOrigin.Begin);
        byte[] buffer = new byte[input.Length];
        input.Read(buffer, 0, buffer.Length);
        output.Write(buffer, 0, buffer.Length);

    }

}
