/*
 * Static helpers shared across the library. They cover null-pair checks, glyph emptiness, bit
 * tests and bit setting, case-insensitive comparison, absolute and relative floating-point
 * comparison, zero tests for resource values and rectangles, list capacity growth and whole-stream
 * copying.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// This is a helper class, which provides with a set of functions of various kinds used in the library.
/// </summary>
internal static class ValueHelpers
{
    /// <summary>
    /// Returns false only when exactly one argument is null. A true result with bothNull set means
    /// both are null; with bothNull cleared it means both are non-null.
    /// </summary>
    public static bool CheckNullPair(object first, object second, out bool bothNull)
    {
        if (first == null && second == null)
        {
            bothNull = true;
            return true;
        }

        bothNull = false;
        if (first == null || second == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A glyph counts as default if it is null, a Version2 equal to the zero version, or a
    /// GlyphName whose text equals the empty name's text.
    /// </summary>
    public static bool IsNullOrDefault(Glyph glyph)
    {
        if (glyph == default(Glyph))
        {
            return true;
        }

        if (glyph is Version2)
        {
            return (glyph as Version2).GetValue() == Version2.GetZero().GetValue();
        }

        return glyph is GlyphName && (glyph as GlyphName).GetText() == GlyphName.GetEmpty().GetText();
    }

    public static bool IsBitSet(uint value, ushort bit)
    {
        // Bits above 31 return false. For bit 3 the mask is 8, so a value of 12 gives true.
        if (bit > 31)
        {
            return false;
        }

        int num = (int)Math.Pow(2.0, (double)bit);
        return ((long)(ulong)value & (long)num) != 0L;
    }

    public static bool IsBitSet(byte value, int bit)
    {
        if (bit > 7)
        {
            return false;
        }

        int num = (int)Math.Pow(2.0, (double)bit);
        return ((int)value & num) != 0;
    }

    public static uint SetBit(uint value, int bit)
    {
        // Bits above 31 leave the value unchanged. Setting bit 4 on 1 gives 17.
        if (bit > 31)
        {
            return value;
        }

        uint num = (uint)Math.Pow(2.0, (double)bit);
        return value | num;
    }

    public static bool EqualsIgnoreCase(string first, string second)
    {
        // Uses string.Compare with ignoreCase and the current culture; two nulls compare equal.
        return string.Compare(first, second, true) == 0;
    }

    public static bool HasAnyFlag(ElementBase5 element)
    {
        // True if any of the three resource-set values is nonzero.
        if (element.resourceSet.GetPrimary() != 0.0 || element.resourceSet.GetSecondary() != 0.0 || element.resourceSet.GetTertiary() != 0.0)
        {
            return true;
        }

        return false;
    }

    public static bool IsApproximatelyEqual(double first, double second, double tolerance)
    {
        double num = Math.Abs(first - second);
        return num < tolerance;
    }

    public static bool IsApproximatelyEqual(double first, double second)
    {
        double num = Math.Abs(first - second);
        // No nonzero double difference is below double.Epsilon, so this is true only when the
        // difference is exactly zero.
        return num < double.Epsilon;
    }

    public static bool IsRelativelyEqual(double first, double second, double tolerance)
    {
        double num = Math.Abs(first);
        double num2 = Math.Abs(second);
        double num3 = Math.Abs(first - second);
        if (first == second)
        {
            return true;
        }

        // If either value is zero, the test falls back to the absolute difference.
        if (first == 0.0 || second == 0.0 || num3 < double.Epsilon)
        {
            return num3 < tolerance;
        }

        // The difference is scaled by the sum of the magnitudes: for 100 and 101 with tolerance
        // 0.01, 1/201 ≈ 0.005 gives true.
        return num3 / (num + num2) < tolerance;
    }

    public static bool IsZero(BoundsRect2 rect)
    {
        if (rect.GetLeft() != 0.0 || rect.GetTop() != 0.0 || rect.GetRight() != 0.0 || rect.GetBottom() != 0.0)
        {
            return false;
        }

        return true;
    }

    public static void EnsureCapacity<T>(List<T> list, int capacity)
    {
        // Only grows the capacity and never shrinks it.
        if (list.Capacity < capacity)
        {
            list.Capacity = capacity;
        }
    }

    public static void CopyStream(Stream source, Stream destination)
    {
        // Rewinds the source first, so it must be seekable. The data is written at the
        // destination's current position.
        source.Seek(0L, SeekOrigin.Begin);
        byte[] array = new byte[source.Length];
        source.Read(array, 0, array.Length);
        destination.Write(array, 0, array.Length);
    }
}
