/// <summary>
/// Static helpers for null checks, default-value tests, bit operations, tolerant floating-point
/// comparison, list capacity and stream copying. Each method stands alone and keeps no state.
/// </summary>
internal static class ValueHelpers2 {
    /// <summary>
    /// Gives true when both arguments are null or both are non-null, whatever their values;
    /// bothNull is true only in the first case, and exactly one null gives false.
    /// </summary>
    public static bool AreNullOrEqual(object first, object second, out bool bothNull) {
        if (first == null && second == null) {
            bothNull = true;
            return true;
        }

        bothNull = false;

        if (first != null && second != null) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Null counts as default; a SymbolKey or LabelValue2 is default when its raw value or text
    /// equals that of the empty instance, and any other type is not.
    /// </summary>
    public static bool IsDefaultValue(GlyphInfo value)
    {
        if (value == null)
            return true;

        if (value is SymbolKey)
            return ((SymbolKey)value).GetRawValue() == SymbolKey.GetEmpty().GetRawValue();

        return value is LabelValue2 && ((LabelValue2)value).GetText() == LabelValue2.GetEmptyInstance().GetText();
    }

    /// <summary>
    /// The mask is 2 to the power of bit, e.g. bit 3 gives 8, so value 10 (binary 1010) has that
    /// bit set.
    /// </summary>
    public static bool IsBitSet(uint value, ushort bit)
    {
        if (bit > 31)
            return false;

        int mask = (int)System.Math.Pow(2, bit);
        return (value & mask) != 0;
    }

    public static bool IsBitSet(byte value, int bit)
    {
        if (bit > 7)
            return false;

        int mask = (int)System.Math.Pow(2, bit);
        return (value & mask) != 0;
    }

    /// <summary>
    /// Bits above 31 leave the value unchanged; e.g. SetBit(5, 1) ORs in 2 and gives 7.
    /// </summary>
    public static uint SetBit(uint value, int bit)
    {
        if (bit > 31)
            return value;
        uint mask = (uint)System.Math.Pow(2, bit);
        return value | mask;
    }

    /// <summary>
    /// string.Compare with ignoreCase true uses the current culture; two nulls count as equal.
    /// </summary>
    public static bool EqualsIgnoreCase(string first, string second) {
        return string.Compare(first, second, true) == 0;
    }

    public static bool HasAnyBorder(PdfElement element)
    {
        // The left, top, right and bottom widths are checked.
        if (element.manager.GetLeftWidth() != 0 || element.manager.GetTopWidth() != 0 || element.manager.GetRightWidth() != 0 || element.manager.GetBottomWidth() != 0)
            return true;

        return false;
    }

    /// <summary>
    /// The bound is strict: 2.0 and 2.5 with a tolerance of 0.5 give false.
    /// </summary>
    public static bool IsWithin(double first, double second, double tolerance) {
        System.Math.Abs(first);
        System.Math.Abs(second);
        var difference = System.Math.Abs(first - second);
        return difference < tolerance;
    }

    /// <summary>
    /// No positive difference is below double.Epsilon, so this is true only when the difference is
    /// exactly zero.
    /// </summary>
    public static bool IsWithin(double first, double second) {
        System.Math.Abs(first);
        System.Math.Abs(second);
        var difference = System.Math.Abs(first - second);
        return difference < double.Epsilon;
    }

    public static bool IsRelativelyEqual(double first, double second, double tolerance) {
        var absFirst = System.Math.Abs(first);
        var absSecond = System.Math.Abs(second);
        var difference = System.Math.Abs(first - second);
        if (first == second)
            return true;

        if (first == 0 || second == 0 || difference < double.Epsilon) {
            return difference < tolerance;
        }

        // Otherwise the difference is taken relative to the summed magnitudes, e.g. 100 and 101
        // give 1/201, about 0.005, which passes a 0.01 tolerance.
        return difference / (absFirst + absSecond) < tolerance;
    }

    public static bool IsEmptyValue(BoundingBox2 box)
    {
        if (box.GetMinX() != 0 || box.GetMaxX() != 0 || box.GetMinY() != 0 || box.GetMaxY() != 0)
            return false;

        return true;
    }

    /// <summary>
    /// Only grows the capacity; a smaller request leaves the list unchanged.
    /// </summary>
    public static void EnsureCapacity<T>(System.Collections.Generic.List<T> list, int capacity) {
        if (list.Capacity < capacity) {
            list.Capacity = capacity;
        }
    }

    /// <summary>
    /// Copies the contents of the source stream to the destination stream. Destination stream should be closed manually after copy completion.
    /// </summary>
    /// <param name="source">Stream to copy.</param>
    /// <param name="destination">Stream to write.</param>
    public static void CopyRewound(System.IO.Stream source, System.IO.Stream destination) {
        source.Seek(0, System.IO.SeekOrigin.Begin); // need to set the Position to zero!
        source.CopyTo(destination);
    }
}
