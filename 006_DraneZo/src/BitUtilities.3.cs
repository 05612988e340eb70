/// <summary>
/// Static, stateless helpers: signed bit-field extraction from a 16-bit word, ratio scaling, a node
/// filter test, and offset and edge adjustments that convert em offsets through units maps.
/// ApplyStyle changes the Coordinates it is given; the others return or output values.
/// </summary>
internal static class BitUtilities
{
    /// <summary>
    /// Bits count from the most significant end, and the field is read as two's complement.
    /// Example: value 0xF000, start 0, length 4 gives num 4, shift 12 and raw 15; sign bit 8 is
    /// set, so the result is -1.
    /// </summary>
    public static sbyte ExtractBits(ushort value, int startingBit, int length)
    {
        int num = startingBit + length;
        int num2 = (int)(System.Math.Pow(2.0, (double)length) - 1.0);
        if (num > 16)
        {
            throw new System.ArgumentException(string.Format(ResourceStrings.GetString(1336682120), startingBit, length));
        }
        sbyte b = 0;
        if (num < 16)
        {
            b = unchecked((sbyte)(value >> 16 - num));
            b = unchecked((sbyte)(b & num2));
        }
        else
        {
            b = unchecked((sbyte)(value & num2));
        }
        // Sign bit of the field; when it is clear the value is non-negative and returned as is.
        int num3 = (int)System.Math.Pow(2.0, (double)(length - 1));
        if ((b & num3) == 0)
        {
            return b;
        }
        b = unchecked((sbyte)(~b + 1));
        b = unchecked((sbyte)(b & num2));
        b = unchecked((sbyte)(-b));
        return b;
    }

    /// <summary>
    /// Both outputs use double division, so a zero nominalWidth yields infinity or NaN, not an
    /// exception.
    /// </summary>
    public static void ComputeScaledRatios(double xDest, double yDest, uint nominalWidth, double height, out double x, out double y)
    {
        x = xDest / nominalWidth * height;
        y = yDest / nominalWidth * height;
    }

    public static double ScaleByRatio(double textSpacing, uint fontMatrixXX, double unitSize)
    {
        return textSpacing / fontMatrixXX * unitSize;
    }

    /// <summary>
    /// Checks run in order: null node, unmapped slot, match-all filter, locator table lookup, then
    /// tag comparison, which returns true when the node's tag differs from the filter's. Tag 0 with
    /// no locator matches nothing.
    /// </summary>
    public static bool MatchesFilter(int code, Node node, Locator locator, Filter filter)
    {
        if (node == null)
        {
            return false;
        }
        Slot2 slots = node.GetSlots();
        if (Node.GetKind(slots.GetValue(code)) != Node.NodeKind.Mapped)
        {
            return false;
        }
        if (filter.MatchesAll())
        {
            return true;
        }
        if (filter.UsesLocator())
        {
            if (locator.GetIndex() > node.GetTable().GetEntries().Length - 1)
            {
                throw new System.InvalidOperationException(string.Format(ResourceStrings.GetString(1336682101), locator.GetIndex(), locator.GetName()));
            }
            return node.GetTable().GetEntries()[(int)locator.GetIndex()].Contains(code);
        }
        if (filter.GetTag() != 0)
        {
            if (node.GetTags() == null)
            {
                throw new System.InvalidOperationException(string.Format(ResourceStrings.GetString(1336682435), filter.GetTag(), locator.GetName()));
            }
            return !(node.GetTags().GetValue(code) == filter.GetTag());
        }
        return false;
    }

    /// <summary>
    /// Outputs start as the context offsets; only entry type 3 adds the em offsets, each converted
    /// through the context's units map and skipped when zero.
    /// </summary>
    internal static void ComputeOffsets(LayoutContext2 context, Offsets2 offsets, out int offsetX, out int offsetY)
    {
        offsetX = context.GetOffsetX();
        offsetY = context.GetOffsetY();
        switch (context.GetEntryType())
        {
            case 3:
                break;
            default:
                return;
        }
        if (offsets.GetX() != 0)
        {
            offsetX += context.GetUnitsMap().GetSizeFromEm(offsets.GetX());
        }
        if (offsets.GetY() != 0)
        {
            offsetY += context.GetUnitsMap().GetSizeFromEm(offsets.GetY());
        }
    }

    /// <summary>
    /// Flag bits 1 to 8 add the style's fixed edge amounts; bits 16 to 128 add converted em
    /// offsets, X to left and right, Y to top and bottom. Example: flags 17 with a nonzero X adds
    /// GetLeft, then the converted X, to the left edge.
    /// </summary>
    internal static void ApplyStyle(Style style, Coordinates coordinates, Offsets2 offsets)
    {
        if ((style.GetFlags() & 1) != 0)
        {
            coordinates.SetLeft(coordinates.GetLeft() + style.GetLeft());
        }
        if ((style.GetFlags() & 2) != 0)
        {
            coordinates.SetTop(coordinates.GetTop() + style.GetTop());
        }
        if ((style.GetFlags() & 4) != 0)
        {
            coordinates.SetRight(coordinates.GetRight() + style.GetRight());
        }
        if ((style.GetFlags() & 8) != 0)
        {
            coordinates.SetBottom(coordinates.GetBottom() + style.GetBottom());
        }
        if ((style.GetFlags() & 16) != 0 && offsets.GetX() != 0)
        {
            coordinates.SetLeft(coordinates.GetLeft() + style.GetLeftUnits().GetSizeFromEm(offsets.GetX()));
        }
        if ((style.GetFlags() & 32) != 0 && offsets.GetY() != 0)
        {
            coordinates.SetTop(coordinates.GetTop() + style.GetTopUnits().GetSizeFromEm(offsets.GetY()));
        }
        if ((style.GetFlags() & 64) != 0 && offsets.GetX() != 0)
        {
            coordinates.SetRight(coordinates.GetRight() + style.GetRightUnits().GetSizeFromEm(offsets.GetX()));
        }
        if ((style.GetFlags() & 128) != 0 && offsets.GetY() != 0)
        {
            coordinates.SetBottom(coordinates.GetBottom() + style.GetBottomUnits().GetSizeFromEm(offsets.GetY()));
        }
    }

    internal static bool IsBitSet(uint value, ushort bit)
    {
        if (bit > 31)
        {
            return false;
        }
        // Mask is 2 to the power bit, e.g. bit 3 gives 8.
        long mask = (long)System.Math.Pow(2.0, (double)bit);
        return ((long)value & mask) != 0L;
    }
}
